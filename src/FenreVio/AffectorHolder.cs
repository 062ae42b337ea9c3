/*
 * Records the ids of the affectors attached to one entity so they can be dropped from
 * AffectorManager when the entity is destroyed.
 */
using System.Collections.Generic;

namespace FenreVio
{
    class AffectorHolder
    {
        public HashSet<int> m_affectorIDList = new HashSet<int>(); 

        public void OnEntityDestory() {
            foreach (var id in m_affectorIDList)
            {
                // The manager's OnEntityDestory does not call End, so this set is not changed
                // during the foreach and no restore runs.
                AffectorManager.instance.OnEntityDestory(id);
            }
            m_affectorIDList.Clear();
        }
    }
}
