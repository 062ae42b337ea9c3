/*
 * Loads XML from files or strings, ignoring comments by default, and adds checked accessors to
 * XmlNode. Load failures and missing or malformed children and attributes are all reported as
 * XmlUtilityException, with the underlying exception attached where there is one. The accessors
 * chain: StringAttribute uses RequireAttribute, and Int32Attribute and BooleanAttribute use
 * StringAttribute.
 */
using System;
using System.IO;
using System.Xml;

namespace XmlUtility
{
    public static class XmlUtilityLoader
    {
        public static XmlDocument Load(string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            return Load(fileName, settings);
        }

        /// <summary>
        /// IOException, which covers a missing file or directory, and XmlException are wrapped
        /// together with the file name; other exceptions pass through unchanged.
        /// </summary>
        public static XmlDocument Load(string fileName, XmlReaderSettings settings)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                using (StreamReader textReader = File.OpenText(fileName))
                using (XmlReader reader = XmlReader.Create(textReader, settings))
                {
                    document.Load(reader);
                }
                return document;
            }
            catch (IOException e)
            {
                throw new XmlUtilityException("Failed to open file: " + fileName, e);
            }
            catch (XmlException e)
            {
                throw new XmlUtilityException("Failed to load file: " + fileName, e);
            }
        }

        public static XmlDocument LoadXml(string xmlContent)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            return LoadXml(xmlContent, settings);
        }

        public static XmlDocument LoadXml(string xmlContent, XmlReaderSettings settings)
        {
            // Null content is reported as XmlUtilityException instead of reaching StringReader.
            if (xmlContent == null)
            {
                throw new XmlUtilityException("xmlContent can not be null");
            }

            try
            {
                XmlDocument document = new XmlDocument();
                XmlReader reader = XmlReader.Create(new StringReader(xmlContent), settings);
                document.Load(reader);
                return document;
            }
            catch (XmlException e)
            {
                throw new XmlUtilityException("Failed to load xml", e);
            }
        }
    }

    public static class XmlNodeExtension
    {
        /// <summary>
        /// Returns the first child element with that name, and throws instead of returning null.
        /// </summary>
        public static XmlNode RequireChild(this XmlNode node, string childName)
        {
            XmlNode child = node[childName];
            if (child == null)
            {
                throw new XmlUtilityException("child node no found: " + childName);
            }
            return child;
        }

        /// <summary>
        /// Returns the node unchanged so the check can be chained.
        /// </summary>
        public static XmlNode CheckName(this XmlNode node, string name)
        {
            if (node.Name != name)
            {
                throw new XmlUtilityException("name checking failed: " + name);
            }
            return node;
        }

        /// <summary>
        /// Unlike RequireAttribute, reports a missing attribute as false instead of throwing.
        /// </summary>
        public static bool CheckAttribute(this XmlNode node, string attributeName)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            return attribute != null;
        }

        public static XmlAttribute RequireAttribute(this XmlNode node, string attributeName)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
            {
                throw new XmlUtilityException("attribute no found: " + attributeName);
            }
            return attribute;
        }

        public static string StringAttribute(this XmlNode node, string attributeName)
        {
            return node.RequireAttribute(attributeName).Value;
        }

        public static int Int32Attribute(this XmlNode node, string attributeName)
        {
            string text = node.StringAttribute(attributeName);
            int value;
            // int.TryParse rejects empty text and values outside Int32, such as "3000000000", and
            // these are reported as XmlUtilityException.
            if (!int.TryParse(text, out value))
            {
                throw new XmlUtilityException("attribute can not be parsed as Int32: " + attributeName);
            }
            return value;
        }

        public static bool BooleanAttribute(this XmlNode node, string attributeName)
        {
            string text = node.StringAttribute(attributeName);
            // Only the exact lowercase forms are accepted; "True" or "1" throws.
            if (text == "true")
            {
                return true;
            }
            if (text == "false")
            {
                return false;
            }
            throw new XmlUtilityException("attribute can not be parsed as Boolean: " + attributeName);
        }
    }
}
