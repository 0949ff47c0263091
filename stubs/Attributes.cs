// Stand-in for the maker's ParametersManager library (attributes): not the real assembly.
using System;
using System.Xml.Linq;

namespace ParametersManager.Valorizations.Attributes
{
    /// <summary>
    /// Read access to a named string attribute of a parameter or a group.
    /// </summary>
    public interface IAttribute
    {
        string AsString();
        bool AsBoolean();
    }

    /// <summary>
    /// An attribute that can also be changed.
    /// </summary>
    public interface IExtendedAttribute : IAttribute
    {
        void ChangeFromString(object sender, string value);
    }

    /// <summary>
    /// Attribute of the data model, kept in its XML attribute.
    /// </summary>
    public class ExtendedAttribute : IExtendedAttribute
    {
        private XAttribute m_XmlAttribute;

        public ExtendedAttribute(XAttribute xmlAttribute)
        {
            m_XmlAttribute = xmlAttribute;
        }

        public string AsString()
        {
            return m_XmlAttribute.Value;
        }

        /// <summary>
        /// Reads "True" or "False", as written by Boolean.ToString.
        /// </summary>
        public bool AsBoolean()
        {
            return Boolean.Parse(m_XmlAttribute.Value);
        }

        public void ChangeFromString(object sender, string value)
        {
            m_XmlAttribute.Value = value;
        }
    }
}
