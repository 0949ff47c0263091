/*
 * Holds the names the personalisation looks up in the data model: configuration ids, group ids,
 * attribute names, the MyMenu slot prefix and the slot count. Each is a method returning a fixed
 * value.
 */
namespace Nano3Personalisation
{
    /// <summary>
    /// Names and sizes of the data model used by the personalisation.
    /// </summary>
    public static class PersonalisationCte
    {
        #region Configurations

        public static string GetConfigurationHMI()
        {
            // The configuration of HMI entries; the tests read Hidden from its entries, such as
            // L01, after Apply.
            return "HMI";
        }

        /// <summary>
        /// The configuration holding the slots tv_MyMenu0 to tv_MyMenu7, each with a MyMenu
        /// attribute.
        /// </summary>
        public static string GetConfigurationMyMenuHMI()
        {
            return "MyMenuHMI";
        }

        /// <summary>
        /// The tests read Hidden from this configuration's parameters, such as P01, after Apply.
        /// </summary>
        public static string GetConfigurationRAM()
        {
            return "RAM";
        }

        public static string GetConfigurationConf0()
        {
            return "conf0";
        }

        #endregion

        #region Groups

        public static string GetGroupConfigurationTree()
        {
            // Build returns null when the data model has no group with this id.
            return "ConfigurationTree";
        }

        public static string GetGroupFullConfigTree()
        {
            // BuildMyMenu returns a node with this name.
            return "FullConfigTree";
        }

        public static string GetGroupMyMenu()
        {
            return "MyMenu";
        }

        public static string GetGroupTVMenuMyMenu()
        {
            // The tests read this group's parameter ids as the MyMenu list of RAM.
            return "TVMenuMyMenu";
        }

        #endregion

        #region Attributes

        public static string GetAttributeValRank()
        {
            // HMIData.GetRank parses this attribute with Int32.TryParse, so text that is not a
            // number gives rank 0.
            return "Rank";
        }

        public static string GetAttributeParamId()
        {
            return "ParamId";
        }

        public static string GetAttributeHidden()
        {
            // HMIData reads this with Boolean.Parse, so it must hold "True" or "False".
            return "Hidden";
        }

        public static string GetAttributeMyMenu()
        {
            return "MyMenu";
        }

        public static string GetAttributeIdentHMI()
        {
            return "IdentHMI";
        }

        public static string GetAttributeGroupMenuIdent()
        {
            return "GroupMenuIdent";
        }

        public static string GetAttributeMenuNodeName()
        {
            return "MenuName";
        }

        #endregion

        #region MyMenu

        /// <summary>
        /// Prefix of the MyMenu slots: tv_MyMenu0, tv_MyMenu1, ...
        /// </summary>
        public static string GetHmiMenuEntry()
        {
            // A slot id is this prefix followed by its index, from 0 to GetMyMenuEntryMax() - 1.
            return "tv_MyMenu";
        }

        /// <summary>
        /// Number of MyMenu slots.
        /// </summary>
        public static int GetMyMenuEntryMax()
        {
            // A test fills the list with 3 loaded and 5 added entries, then expects
            // IsMyMenuListFull to be true and Add to refuse a ninth.
            return 8;
        }

        #endregion
    }
}
