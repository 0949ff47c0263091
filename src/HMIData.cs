using System;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Parameters;

namespace Nano3Personalisation
{
    /// <summary>
    /// What one node of the HMI tree stands for: its HMI entry and, for a parameter leaf, its
    /// conf0 parameter, with its visibility and its place in MyMenu.
    /// </summary>
    public class HMIData
    {
        #region Privates Attributes

        private IParameter m_HMIParam;                // HMI entry
        private IParameter m_Parameter;               // conf0 parameter, null for a menu
        private bool m_bHide;
        private bool m_bInMyMenu;
        private int m_iMyMenuPos = -1;

        #endregion

        #region Properties

        public bool Hide
        {
            get { return m_bHide; }
            set { m_bHide = value; }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Sets the HMI entry. The hidden state starts from the entry's hidden attribute.
        /// </summary>
        public void SetHMIParam(IParameter HMIParam)
        {
            m_HMIParam = HMIParam;
            IExtendedAttribute Attr = null;
            if ((m_HMIParam != null) && ((Attr = m_HMIParam.GetAttribute(PersonalisationCte.GetAttributeHidden())) != null))
            {
                m_bHide = Attr.AsBoolean();
            }
        }

        public void SetParameters(IParameter Parameter)
        {
            m_Parameter = Parameter;
        }

        public bool IsHidden()
        {
            return m_bHide;
        }

        /// <summary>
        /// A node without conf0 parameter is a menu (or the root, or a "Default" node).
        /// </summary>
        public bool IsMenu()
        {
            return m_Parameter == null;
        }

        /// <summary>
        /// The parameter code, "" when there is no conf0 parameter.
        /// </summary>
        public string GetIdentName()
        {
            return (m_Parameter != null) ? m_Parameter.Id : string.Empty;
        }

        /// <summary>
        /// The id of the HMI entry, "" when there is none.
        /// </summary>
        public string GetHMIIdentName()
        {
            return (m_HMIParam != null) ? m_HMIParam.Id : string.Empty;
        }

        /// <summary>
        /// The rank of the HMI entry, 0 when there is none.
        /// </summary>
        public int GetRank()
        {
            int iRank = 0;
            IExtendedAttribute Attr = null;
            if ((m_HMIParam != null) && ((Attr = m_HMIParam.GetAttribute(PersonalisationCte.GetAttributeValRank())) != null))
            {
                Int32.TryParse(Attr.AsString(), out iRank);
            }
            return iRank;
        }

        #endregion

        #region MyMenu

        public void AddInMyMenu(int iMyMenuPos)
        {
            m_bInMyMenu = true;
            m_iMyMenuPos = iMyMenuPos;
        }

        public void RemoveFromMyMenu()
        {
            m_bInMyMenu = false;
            m_iMyMenuPos = -1;
        }

        public bool IsInMyMenu()
        {
            return m_bInMyMenu;
        }

        public int GetMyMenuPos()
        {
            return m_iMyMenuPos;
        }

        /// <summary>
        /// Text of a leaf: its parameter code and its rank, e.g. "P01 (13)".
        /// </summary>
        public static string BuildMyMenuText(HMIData Data)
        {
            return string.Format("{0} ({1})", Data.GetIdentName(), Data.GetRank());
        }

        #endregion
    }
}
