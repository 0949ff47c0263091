// Stand-in for the host tool's kernel (the maker's ArchitectureLayer library): not the real
// assembly. It only hands the data model to ParameterTool.
using ParametersManager.Valorizations;

namespace ArchitectureLayer.Architecture
{
    /// <summary>
    /// The host tool's kernel.
    /// </summary>
    public interface IKernel
    {
        DataModel GetDataModel();
    }

    /// <summary>
    /// Kernel holding the data model loaded from a file path.
    /// </summary>
    public class Kernel : IKernel
    {
        private DataModel m_DataModel;

        public Kernel(string dataModelPath)
        {
            m_DataModel = new DataModel(dataModelPath);
        }

        public DataModel GetDataModel()
        {
            return m_DataModel;
        }
    }
}
