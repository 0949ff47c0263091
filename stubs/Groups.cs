// Stand-in for the maker's ParametersManager library (groups): not the real assembly.
using System.Collections.Generic;
using System.Xml.Linq;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Groups
{
    /// <summary>
    /// A group of the data model tree: parameters of the configurations and subgroups.
    /// </summary>
    public interface IGroup
    {
        string Id { get; }
        IExtendedAttribute GetAttribute(string name);
        IList<IParameter> GetParameters();
        IList<IGroup> GetSubgroups();
        void Clear();
        void AddParameter(IParameter param, string name);
    }

    /// <summary>
    /// Group of the data model: a Group element whose Parameter children refer to
    /// "configuration/parameter" paths and whose Group children are its subgroups.
    /// </summary>
    public class Group : ModelElement, IGroup
    {
        private DataModel m_DataModel;

        public Group(XElement xmlElement, DataModel dataModel) : base(xmlElement)
        {
            m_DataModel = dataModel;
        }

        /// <summary>
        /// The parameters referred to, as the very objects of their configurations.
        /// </summary>
        public IList<IParameter> GetParameters()
        {
            List<IParameter> LstParam = new List<IParameter>();
            foreach (XElement Ref in GetXmlElement().Elements("Parameter"))
            {
                LstParam.Add(m_DataModel.GetParameter((string)Ref.Attribute("Ref")));
            }
            return LstParam;
        }

        public IList<IGroup> GetSubgroups()
        {
            List<IGroup> LstGrp = new List<IGroup>();
            foreach (XElement Sub in GetXmlElement().Elements("Group"))
            {
                LstGrp.Add(new Group(Sub, m_DataModel));
            }
            return LstGrp;
        }

        /// <summary>
        /// Removes the parameters and the subgroups of the group.
        /// </summary>
        public void Clear()
        {
            GetXmlElement().RemoveNodes();
        }

        /// <summary>
        /// Appends a reference to param. The group refers to a parameter by its path, so name is
        /// not kept.
        /// </summary>
        public void AddParameter(IParameter param, string name)
        {
            GetXmlElement().Add(new XElement("Parameter", new XAttribute("Ref", ((Parameter)param).GetPath())));
        }
    }
}
