using System;
using System.Drawing;
using System.Windows.Forms;
using ParametersManager.Valorizations.Parameters;

namespace Nano3Personalisation
{
    /// <summary>
    /// Node of the HMI visibility and MyMenu trees. Its key (Name) is its id.
    /// </summary>
    public class HMINode : TreeNode
    {
        #region Privates Attributes

        private HMIData m_ParamStatus;
        private bool m_bShared;                       // shares its parameter code with another leaf

        #endregion

        #region Constructors

        public HMINode(string id) : base(id)
        {
            Name = id;
            m_ParamStatus = new HMIData();
        }

        #endregion

        #region Properties

        public HMIData ParamStatusPty
        {
            get { return m_ParamStatus; }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Sets the HMI entry. A node whose entry is hidden gets the hidden look.
        /// </summary>
        public void SetHMIParam(IParameter HMIParam)
        {
            m_ParamStatus.SetHMIParam(HMIParam);
            if (m_ParamStatus.IsHidden())
            {
                SetInvisibleAspect(false);
            }
        }

        public void SetParameters(IParameter Parameter)
        {
            m_ParamStatus.SetParameters(Parameter);
        }

        /// <summary>
        /// Sort key of the node: the rank of its HMI entry.
        /// </summary>
        public int GetTreePosition()
        {
            return m_ParamStatus.GetRank();
        }

        #endregion

        #region Search

        /// <summary>
        /// The node of this subtree whose key is id, else null.
        /// </summary>
        public HMINode FindHMI(string id)
        {
            return FindHMI(delegate(HMINode Node) { return Node.Name == id; });
        }

        /// <summary>
        /// The first leaf (not a menu) of this subtree whose rank is iRank, else null.
        /// </summary>
        public HMINode FindHMI(int iRank)
        {
            return FindHMI(delegate(HMINode Node) { return !Node.ParamStatusPty.IsMenu() && Node.GetTreePosition() == iRank; });
        }

        private HMINode FindHMI(Predicate<HMINode> Match)
        {
            if (Match(this))
                return this;

            HMINode Found = null;
            for (int i = 0; (i < Nodes.Count) && (Found == null); i++)
            {
                Found = (Nodes[i] as HMINode).FindHMI(Match);
            }
            return Found;
        }

        #endregion

        #region Shared

        /// <summary>
        /// True when this node is a leaf whose parameter code is ident.
        /// </summary>
        public bool CanBeShared(string ident)
        {
            return !m_ParamStatus.IsMenu() && m_ParamStatus.GetIdentName() == ident;
        }

        public bool IsShared()
        {
            return m_bShared;
        }

        public void SetShared(bool bShared)
        {
            m_bShared = bShared;
        }

        #endregion

        #region Aspect

        /// <summary>
        /// Hides the node, and its subtree when bRecursive is true, and greys it.
        /// </summary>
        public void SetInvisibleAspect(bool bRecursive)
        {
            SetAspect(true, bRecursive);
        }

        /// <summary>
        /// Shows the node, and its subtree when bRecursive is true, with the normal look.
        /// </summary>
        public void SetVisibleAspect(bool bRecursive)
        {
            SetAspect(false, bRecursive);
        }

        private void SetAspect(bool bHide, bool bRecursive)
        {
            m_ParamStatus.Hide = bHide;
            ForeColor = bHide ? Color.Gray : Color.Empty;
            if (bRecursive)
            {
                foreach (HMINode Child in Nodes)
                {
                    Child.SetAspect(bHide, true);
                }
            }
        }

        #endregion
    }
}
