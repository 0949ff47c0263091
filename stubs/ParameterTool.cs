// Stand-in for the maker's Nano3FunctionsTools library: not the real assembly.
using ArchitectureLayer.Architecture;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Configurations;
using ParametersManager.Valorizations.Groups;
using ParametersManager.Valorizations.Parameters;

namespace Nano3FunctionsTools
{
    /// <summary>
    /// Access to the data model held by the kernel. Every Get returns null when what it names is missing.
    /// </summary>
    public static class ParameterTool
    {
        public static IConfiguration GetConfiguration(string config, IKernel kernel)
        {
            return kernel.GetDataModel().GetConfiguration(config);
        }

        public static IGroup GetGroup(string groupId, IKernel kernel)
        {
            return kernel.GetDataModel().GetGroup(groupId);
        }

        public static IParameter GetParameter(string config, string paramId, IKernel kernel)
        {
            return kernel.GetDataModel().GetParameter(string.Format("{0}/{1}", config, paramId));
        }

        public static IExtendedAttribute GetAttribute(string config, string paramId, string attribute, IKernel kernel)
        {
            IParameter Param = GetParameter(config, paramId, kernel);
            return (Param != null) ? Param.GetAttribute(attribute) : null;
        }

        /// <summary>
        /// Returns the value of the attribute of the parameter named by path ("configuration/parameter"),
        /// or "" when the parameter or the attribute is missing.
        /// </summary>
        public static string RetrieveAttributeFromParameter(string path, string attribute, IKernel kernel)
        {
            IParameter Param = kernel.GetDataModel().GetParameter(path);
            IExtendedAttribute Attr = (Param != null) ? Param.GetAttribute(attribute) : null;
            return (Attr != null) ? Attr.AsString() : string.Empty;
        }

        /// <summary>
        /// Writes the data model back to its file.
        /// </summary>
        public static void SaveDataModel(IKernel kernel)
        {
            kernel.GetDataModel().Save();
        }
    }
}
