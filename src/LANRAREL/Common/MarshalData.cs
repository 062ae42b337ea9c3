namespace LANRAREL.Common
{
    /// <summary>
    /// A record that RpcDataVector creates, copies and (un)marshals.
    /// </summary>
    public abstract class MarshalData : Marshal, System.ICloneable
    {
        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);
    }
}
