// Stand-in for the maker's ParametersManager library (configurations): not the real assembly.
using System.Collections.Generic;
using ParametersManager.Valorizations.Parameters;

namespace ParametersManager.Valorizations.Configurations
{
    /// <summary>
    /// A named set of parameters.
    /// </summary>
    public interface IConfiguration
    {
        IList<IParameter> GetParameters();
    }

    /// <summary>
    /// Configuration of the data model. Its parameters are the objects that the groups hold.
    /// </summary>
    public class Configuration : IConfiguration
    {
        private List<IParameter> m_Parameters = new List<IParameter>();

        public void AddParameter(IParameter param)
        {
            m_Parameters.Add(param);
        }

        public IList<IParameter> GetParameters()
        {
            return m_Parameters;
        }
    }
}
