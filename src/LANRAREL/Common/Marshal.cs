/*
 * Declares paired serialize and deserialize methods over an OctetsStream.
 */
namespace LANRAREL.Common
{
    public interface Marshal
    {
        OctetsStream marshal(OctetsStream os);
        OctetsStream unmarshal(OctetsStream os);
    }
}
