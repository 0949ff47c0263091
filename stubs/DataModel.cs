// Stand-in for the maker's ParametersManager library (the data model kept by the host tool):
// not the real assembly. The model is read from one plain XML file and written back to it.
using System.Collections.Generic;
using System.Xml.Linq;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Configurations;
using ParametersManager.Valorizations.Groups;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations
{
    /// <summary>
    /// An element of the data model with an Id and named string attributes, kept in its XML element.
    /// </summary>
    public abstract class ModelElement
    {
        private XElement m_XmlElement;

        protected ModelElement(XElement xmlElement)
        {
            m_XmlElement = xmlElement;
        }

        public string Id
        {
            get { return (string)m_XmlElement.Attribute("Id"); }
        }

        /// <summary>
        /// Returns the attribute called name, or null when the element has none.
        /// </summary>
        public IExtendedAttribute GetAttribute(string name)
        {
            XAttribute XmlAttribute = m_XmlElement.Attribute(name);
            return (XmlAttribute != null) ? new ExtendedAttribute(XmlAttribute) : null;
        }

        protected XElement GetXmlElement()
        {
            return m_XmlElement;
        }
    }

    /// <summary>
    /// Configurations of parameters and a tree of groups:
    /// &lt;DataModel&gt;&lt;Configuration Id=".."&gt;&lt;Parameter Id=".." attribute=".."/&gt;...
    /// &lt;Group Id=".."&gt;&lt;Parameter Ref="configuration/parameter"/&gt;&lt;Group ..&gt;...
    /// </summary>
    public class DataModel
    {
        private string m_FilePath;
        private XDocument m_Document;
        private Dictionary<string, Configuration> m_Configurations = new Dictionary<string, Configuration>();
        private Dictionary<string, Parameter> m_Parameters = new Dictionary<string, Parameter>();   // by path

        public DataModel(string filePath)
        {
            m_FilePath = filePath;
            m_Document = XDocument.Load(filePath);

            foreach (XElement XmlConfig in m_Document.Root.Elements("Configuration"))
            {
                Configuration Config = new Configuration();
                m_Configurations.Add((string)XmlConfig.Attribute("Id"), Config);
                foreach (XElement XmlParam in XmlConfig.Elements("Parameter"))
                {
                    Parameter Param = new Parameter(XmlParam);
                    m_Parameters.Add(Param.GetPath(), Param);
                    Config.AddParameter(Param);
                }
            }
        }

        public IConfiguration GetConfiguration(string configId)
        {
            Configuration Config = null;
            m_Configurations.TryGetValue(configId, out Config);
            return Config;
        }

        /// <summary>
        /// Returns the parameter named by "configuration/parameter", or null.
        /// </summary>
        public IParameter GetParameter(string path)
        {
            Parameter Param = null;
            m_Parameters.TryGetValue(path, out Param);
            return Param;
        }

        /// <summary>
        /// Returns the group called groupId, at any depth of the tree, or null.
        /// </summary>
        public IGroup GetGroup(string groupId)
        {
            foreach (XElement XmlGroup in m_Document.Root.Descendants("Group"))
            {
                if ((string)XmlGroup.Attribute("Id") == groupId)
                    return new Group(XmlGroup, this);
            }
            return null;
        }

        /// <summary>
        /// Writes the model back to the file it was read from.
        /// </summary>
        public void Save()
        {
            m_Document.Save(m_FilePath);
        }
    }
}
