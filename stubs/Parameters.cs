// Stand-in for the maker's ParametersManager library (parameters): not the real assembly.
using System.Xml.Linq;
using ParametersManager.Valorizations.Attributes;

namespace ParametersManager.Valorizations.Parameters
{
    /// <summary>
    /// A parameter of a configuration.
    /// </summary>
    public interface IParameter
    {
        string Id { get; }

        /// <summary>
        /// Returns the attribute called name, or null when the parameter has none.
        /// </summary>
        IExtendedAttribute GetAttribute(string name);
    }

    /// <summary>
    /// Parameter of the data model: a Parameter element of a Configuration element.
    /// </summary>
    public class Parameter : ModelElement, IParameter
    {
        public Parameter(XElement xmlElement) : base(xmlElement)
        {
        }

        /// <summary>
        /// "configuration/parameter", the path that names this parameter in the data model.
        /// </summary>
        public string GetPath()
        {
            return string.Format("{0}/{1}", (string)GetXmlElement().Parent.Attribute("Id"), Id);
        }
    }
}
