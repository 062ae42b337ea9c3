/*
 * Base class for tasks; subclasses put their work in run.
 */
using System;

namespace LANRAREL.Common {
    public abstract class Runnable : Object {
        public abstract void run();
    }
}
