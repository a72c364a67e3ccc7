// Stand-in for the maker's framework library: cleaning text for XML serialization.
using System.Text;
using System.Xml;

namespace Enterprise.Common.XmlSerialization
{
    public static class XmlStringExtensions
    {
        /// <summary>
        /// Drops the characters that XML 1.0 forbids and keeps valid surrogate pairs.
        /// </summary>
        public static string RemoveInvalidXmlCharacters(this string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], text[i]))
                {
                    result.Append(text, i, 2);
                    i++;
                }
                else if (XmlConvert.IsXmlChar(text[i]))
                {
                    result.Append(text[i]);
                }
            }

            return result.ToString();
        }
    }
}
