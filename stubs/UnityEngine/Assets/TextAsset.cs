// Stand-in for UnityEngine.TextAsset: the text of a file.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public string text => Encoding.UTF8.GetString(m_bytes);
	}
}
