using System.Collections.Generic;

namespace FenreVio
{
    /// <summary>
    /// Walker over the entities the AOI grid holds visible (visitable ones in active cells), in
    /// the order they became visible. The grid adds and removes them as it updates its Lua tables.
    /// </summary>
    public class VisiableEntiyListVisiter : ListVisiter<Entity>
    {
        private List<Entity> m_entities;

        public VisiableEntiyListVisiter() : this(new List<Entity>())
        {
        }

        private VisiableEntiyListVisiter(List<Entity> entities) : base(entities)
        {
            m_entities = entities;
        }

        internal void OnVisable(Entity entity, bool visable)
        {
            if (!visable)
                m_entities.Remove(entity);
            else if (!m_entities.Contains(entity))
                m_entities.Add(entity);
        }
    }
}
