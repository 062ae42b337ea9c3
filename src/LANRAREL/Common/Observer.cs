/*
 * Declares an observer that update notifies with the observable and an argument.
 */
namespace LANRAREL.Common
{
    public interface Observer
    {
        void update(Observable o, object arg);
    }
}
