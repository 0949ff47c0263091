using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ArchitectureLayer.Architecture;
using ParametersManager.Valorizations.Attributes;
using ParametersManager.Valorizations.Configurations;
using ParametersManager.Valorizations.Groups;
using Nano3DriveV1DeviceServices.Download;
using Nano3FunctionsTools;
using ParametersManager.Valorizations.Parameters;

namespace Nano3Personalisation
{
    /// <summary>
    /// Manager used to Build and Save the personalization datas.
    /// </summary>
    public class PersonalisationHMIDataManager
    {
        #region Privates Attributes

        /// <summary>
        /// Set by BuildMyMenu. After that it is no longer a child of m_RootVisibilityNode.
        /// </summary>
        private HMINode m_RootMyMenu;                 // Root of the MyMenu
        private HMINode m_RootVisibilityNode;         // Root of the visibility tree

        private List<HMIData> m_MyMenuList;
        /// <summary>
        /// Nodes that share values with at least one other leaf. It is filled while the tree is
        /// built and cleared by Build.
        /// </summary>
        private List<HMINode> m_SharedList;           // Shared objects
        /// <summary>
        /// Every leaf created so far, used to detect shared idents. Build clears it after the tree
        /// is built.
        /// </summary>
        private List<HMINode> m_LeafList;             // Leaf treeView

        private IKernel kernel;

        #endregion

        #region Constructors

        public PersonalisationHMIDataManager(IKernel kernel)
        {
            m_MyMenuList = new List<HMIData>();
            m_SharedList = new List<HMINode>();
            m_LeafList = new List<HMINode>();

            this.kernel = kernel;
        }

        /// <summary>
		/// Méthode Clear
		/// </summary>
		public void Clear()
        {
            m_SharedList.Clear();
            m_LeafList.Clear();
            m_MyMenuList.Clear();
        }

        #endregion

        #region MyMenu Management

        public void InitMyMenuParamList()
        {
            FieldParamListFromMyMenuList();
        }

        /// <summary>
        /// Finds the HMI parameter whose rank equals iValRank and returns its id. Returns an empty
        /// string, with hidden set to false, when no parameter matches or the HMI configuration is
        /// missing.
        /// </summary>
        private string GetCodeFromRank(int iValRank, out bool hidden)
        {
            string sCodeName = string.Empty;
            hidden = false;

            // The configuration is fetched again on every call, and each MyMenu slot makes one
            // call.
            IConfiguration configHmi = ParameterTool.GetConfiguration(PersonalisationCte.GetConfigurationHMI(), kernel);

            if (configHmi != null)
            {
                IAttribute valRank = null;

                IList<IParameter> listParamHMI = configHmi.GetParameters();

                for (int i = 0; i < listParamHMI.Count; i++)
                {
                    valRank = listParamHMI[i].GetAttribute(PersonalisationCte.GetAttributeValRank());
                    if (valRank != null)
                    {
                        // Int32.Parse throws if a rank attribute is not numeric. Only the first
                        // parameter with a matching rank is used.
                        if (Int32.Parse(valRank.AsString()) == iValRank)
                        {
                            sCodeName = listParamHMI[i].GetAttribute(PersonalisationCte.GetAttributeParamId()).AsString();
                            hidden = listParamHMI[i].GetAttribute(PersonalisationCte.GetAttributeHidden()).AsBoolean();
                            break;
                        }
                    }
                }
            }
            return sCodeName;
        }

        /// <summary>
        /// Rebuilds the MyMenu RAM group from the tv_MyMenuN slots, in MyMenu order. Slots with no
        /// code or a hidden parameter are left out.
        /// </summary>
        public void FieldParamListFromMyMenuList()
        {
            // Récupération du groupe conf0
            IGroup group = ParameterTool.GetGroup(PersonalisationCte.GetGroupTVMenuMyMenu(), kernel);

            if (group != null)
            {
                // On erase les données présentes 
                group.Clear();

                // sort the menu list
                // we need a sorted dictionary to ensure that the data are added as well sorted in the structure
                //  => tv_MyMenu0 is always first, tv_MyMenu1 second etc.
                SortedDictionary<int, string> dicSortedMyMenu = new SortedDictionary<int, string>();
                // Keys 100 and up hold entries whose parameter is not yet in the in-memory MyMenu
                // list. Because the dictionary is sorted, they come after every known position, in
                // the order of their tv_MyMenu slot.
                int menuNumWithoutRank = 100;   // we need to avoid the 0 value that is used to delete the line

                for (int i = 0; i < PersonalisationCte.GetMyMenuEntryMax(); i++)
                {
                    string HmiParamName = string.Format("{0}{1}", PersonalisationCte.GetHmiMenuEntry(), i);

                    int ival = 0;
                    IAttribute attrMyMenu = ParameterTool.GetAttribute(PersonalisationCte.GetConfigurationMyMenuHMI(), HmiParamName,
                                                       PersonalisationCte.GetAttributeMyMenu(), kernel);
                    // An empty or non-numeric slot value fails TryParse and is skipped.
                    // ResetMyMenuEntry writes "" to mark a slot as unused.
                    if (int.TryParse(attrMyMenu.AsString(), out ival))     // on recupere la valeur rank associée à tv_MyMenu0 etc ...
                    {
                        bool hidden = false;
                        string paramCode = GetCodeFromRank(ival, out hidden);
                        if (paramCode != string.Empty)
                        {
                            bool bAlreadyAdded = false;
                            for (int j = 0; j < m_MyMenuList.Count; j++)
                            {
                                // A hidden parameter is never added, even when it is in the MyMenu
                                // list. The hidden flag read from the HMI configuration decides
                                // this.
                                if (m_MyMenuList[j].GetIdentName() == paramCode && !hidden)
                                {
                                    // The key is the entry's current MyMenu position, so the RAM
                                    // group follows the order edited in the tool. If two entries
                                    // report the same position, SortedDictionary.Add throws.
                                    dicSortedMyMenu.Add(m_MyMenuList[j].GetMyMenuPos(), paramCode);
                                    bAlreadyAdded=true;
                                    break;
                                }
                            }
                            if (!bAlreadyAdded && !hidden)
                            {
                                dicSortedMyMenu.Add(menuNumWithoutRank, paramCode);
                                menuNumWithoutRank++;   // on incremente le menu counter
                            }
                        }
                    }
                }
                foreach (KeyValuePair<int, string> pair in dicSortedMyMenu)
                {
                    group.AddParameter(ParameterTool.GetParameter(PersonalisationCte.GetConfigurationRAM(), pair.Value, kernel), pair.Value);
                }
            }
        }

        #endregion


        #region OnPress Buttons Mgt

        /// <summary>
        /// Method to Build the visibility HMI tree.
        /// </summary>
        /// <returns>HMINode : Visibility Root node</returns>
        public HMINode Build()
        {
            // On re-initialise la liste des shared elements
            m_SharedList.Clear();

            IGroup Grp = ParameterTool.GetGroup(PersonalisationCte.GetGroupConfigurationTree(), kernel);

            if (Grp != null)
            {
                if (m_RootMyMenu != null)
                {
                    m_RootMyMenu = null;
                }
                if (m_RootVisibilityNode != null)
                {
                    m_RootVisibilityNode = null;
                }

                // On construit le Visibility Tree
                m_RootVisibilityNode = FieldGroupNode(Grp, null);

                // On trie le root
                Sort(m_RootVisibilityNode);

                // On erase les leaf pour reconstruire par la suite la liste 
                m_LeafList.Clear();

                return m_RootVisibilityNode;
            }
            else
                return null;
        }

        /// <summary>
        /// Method to Build the MyMenu tree.
        /// </summary>
        /// <returns>HMINode : MyMenu Root node</returns>
        public HMINode BuildMyMenu()
        {
            IGroup Grp = null;

            if ((Grp = ParameterTool.GetGroup(PersonalisationCte.GetGroupMyMenu(), kernel)) != null)
            {
                IList<IParameter> LstParam = null;

                // On récupère le noeud de données de personnalisation dans le modèle de données
                m_RootMyMenu = m_RootVisibilityNode.FindHMI(PersonalisationCte.GetGroupFullConfigTree());

                // On détruit cette racine du Visibility Tree pour recontruire un nouveau root cette fois-ci au niveau du MyMenu.
                m_RootVisibilityNode.Nodes.Remove(m_RootMyMenu);

                if ((LstParam = Grp.GetParameters()) != null)
                {
                    // recupere les éléments ajoutés : ils ont du être = sauvés avant
                    // reconstruction de la liste des elements ajoutes
                    int ipos = 0;
                    foreach (IParameter Itm in LstParam)
                    {
                        IExtendedAttribute Attr = null;

                        if ((Attr = Itm.GetAttribute(PersonalisationCte.GetAttributeMyMenu())) != null)
                        {
                            HMINode rankNode = null;
                            if (!string.IsNullOrEmpty(Attr.AsString()))
                            {
                                Int32 val = 0;
                                if (Int32.TryParse(Attr.AsString(), out val))
                                {
                                    // The slot value is a rank. Only ranks that match a node under
                                    // the MyMenu root are kept, and they get consecutive positions
                                    // starting at 0. Entries are appended to m_MyMenuList without
                                    // clearing it first, so a second call adds them again.
                                    rankNode = m_RootMyMenu.FindHMI(val);
                                    if (rankNode != null)
                                    {
                                        HMIData ParamStatus = rankNode.ParamStatusPty;
                                        ParamStatus.AddInMyMenu(ipos++);
                                        m_MyMenuList.Add(ParamStatus);
                                    }
                                }
                            }
                        }
                    }
                }
                return m_RootMyMenu;
            }
            else
                return null;
        }

        /// <summary>
        /// Tri du noeud racine récursif sur chaque sous-noeud
        /// </summary>
        /// <param name="Parent">Node</param>
        private void Sort(HMINode Parent)
        {
            List<HMINode> LstNodes = new List<HMINode>();
            HMINode node = null;

            // This is an insertion sort on GetTreePosition. Equal positions are inserted after the
            // nodes already placed, so their original order is kept. Example: positions 3, 1, 3
            // become 1, 3 (first), 3 (second).
            for (int i = 0; i < Parent.Nodes.Count; i++)
            {
                node = Parent.Nodes[i] as HMINode;
                int index = -1;
                for (int j = 0; j < LstNodes.Count; j++)
                {
                    if (node.GetTreePosition() < LstNodes[j].GetTreePosition())
                    {
                        index = j;
                        break;
                    }
                }
                if(index!=-1)
                    LstNodes.Insert(index, node);
                else
                    LstNodes.Add(node);
            }

            // On efface les fils de l'arbre et on les place dans l'ordre dans le TreeView
            Parent.Nodes.Clear();
            for (int i = 0; i < LstNodes.Count; i++)
            {
                Parent.Nodes.Add(LstNodes[i]);
            }

            // On trie chaque lignée récursivement
            for (int i = 0; i < Parent.Nodes.Count; i++)
            {
                Sort(Parent.Nodes[i] as HMINode);
            }
        }

        /// <summary>
        /// Méthode Apply
        /// Sauvegarde des données de visibilité dans le modèle de données
        /// </summary>
        public void Apply()
        {
            // Save visibility for all parameters
            SaveNodeVisibilityStatus(m_RootVisibilityNode);

            // Save the MyMenu Parameters
            foreach (HMIData myMenuItem in m_MyMenuList)
            {
                SaveMyMenuPosition(myMenuItem);
            }

            // Fill the end of my menu with dummy datas
            for (int i = m_MyMenuList.Count; i < PersonalisationCte.GetMyMenuEntryMax(); i++)
            {
                ResetMyMenuEntry(i);
            }

            // Copy hmimyMenu param in ram parameters for display
            FieldParamListFromMyMenuList();

            // sauver le modèle de données sous le répertoire pour le run
            ParameterTool.SaveDataModel(kernel);
        }

        /// <summary>
        /// Méthode Cancel
        /// </summary>
        public void Cancel()
        {
        }
        #endregion

        #region Build the visibility tree HMINode

        /// <summary>
        /// Adds a node for NodeGrp under Parent and recurses into its subgroups. When Parent is
        /// null, the new node becomes the root and is returned. Otherwise Parent is returned
        /// unchanged.
        /// </summary>
        public HMINode FieldGroupNode(IGroup NodeGrp, HMINode Parent)
        {

            HMINode ParentRoot = new HMINode(NodeGrp.Id);
            if (Parent != null)
            {
                Parent.Nodes.Add(ParentRoot);    // on ajoute le groupe dans l'arbre des Hmi
            }
            else
            {
                Parent = ParentRoot;
            }

            // On peuple ce noeud avec les attributs relatifs aux groupes pour la conf0 Hmi
            IExtendedAttribute Attr = null;

            if ((Attr = NodeGrp.GetAttribute(PersonalisationCte.GetAttributeGroupMenuIdent())) != null)
            {
                // call GetParameter using the id and not the path, it s not nescessary to do a temp hmi conf info
                ParentRoot.SetHMIParam(ParameterTool.GetParameter(PersonalisationCte.GetConfigurationHMI(), NodeGrp.Id.Split('_')[1], kernel));
                ParentRoot.Text = ParameterTool.RetrieveAttributeFromParameter(Attr.AsString(), PersonalisationCte.GetAttributeMenuNodeName(), kernel);
                // compatiblité pour rev 0.27 sans attribut menuname
                if (ParentRoot.Text.Length == 0)
                    ParentRoot.Text = Attr.AsString();
            }

            // Parcours des paramètres pour la création d'un noeud et l'ajouter à Parent
            IList<IParameter> LstParam = null;

            if ((LstParam = NodeGrp.GetParameters()) != null)
            {
                foreach (IParameter Itm in LstParam)
                {
                    // On récupère l'attribut Ident Hmi
                    IExtendedAttribute Attr2 = null;

                    // A parameter without the HMI ident attribute still gets a placeholder node,
                    // but it is not checked for sharing and not recorded as a leaf.
                    HMINode ParamNode = new HMINode("Default");
                    if ((Attr2 = Itm.GetAttribute(PersonalisationCte.GetAttributeIdentHMI())) != null)
                    {
                        ParamNode.SetHMIParam(Itm); // conf 0 hmi
                        // Call GetParameter using only the param id  and not the path, it s not nescessary to do a temp hmi conf info
                        ParamNode.SetParameters(ParameterTool.GetParameter(PersonalisationCte.GetConfigurationConf0(), Attr2.AsString(), kernel));
                        ParamNode.Text = HMIData.BuildMyMenuText(ParamNode.ParamStatusPty);

                        // This must run while leaves are being added, because a node is compared
                        // only with leaves already in m_LeafList.
                        CheckSharedElement(ParamNode);
                    }
                    ParentRoot.Nodes.Add(ParamNode);
                }
            }

            IList<IGroup> LstGrp = null;
            if ((LstGrp = NodeGrp.GetSubgroups()) != null)
            {
                foreach (IGroup ItmGrp in LstGrp)
                {
                    FieldGroupNode(ItmGrp, ParentRoot);
                }
            }
            return Parent;
        }
        #endregion

        #region MyMenu Edition
        public bool IsValidPos(int iPos)
        {
            return (iPos >= 0) && (iPos < m_MyMenuList.Count);
        }

        public bool SwapMyMenuElement(int iSwapPos1, int iSwapPos2)
        {
            if (IsValidPos(iSwapPos1) && IsValidPos(iSwapPos2))
            {
                HMIData Param1;
                if ((Param1 = GetMyMenuParam(iSwapPos1)) != null)
                {
                    HMIData Param2;
                    if ((Param2 = GetMyMenuParam(iSwapPos2)) != null)
                    {
                        // Both positions are updated before the list is reordered. GetMyMenuParam
                        // looks items up by position, so the positions and the list indexes must
                        // stay aligned.
                        Param1.AddInMyMenu(iSwapPos2);
                        Param2.AddInMyMenu(iSwapPos1);

                        m_MyMenuList.RemoveAt(iSwapPos2);
                        m_MyMenuList.Insert(iSwapPos2, Param1);

                        m_MyMenuList.RemoveAt(iSwapPos1);
                        m_MyMenuList.Insert(iSwapPos1, Param2);
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This is refused for menus, for duplicates and when the list is full. iMyMenuPos is
        /// stored as given, so the caller must pass the next index (Count) to keep positions
        /// aligned with the list.
        /// </summary>
        public bool Add(HMIData Param, int iMyMenuPos)
        {
            // Ajout d'un élement dans la liste de personnalisation
            //Si liste des données de personnalisation est vide, on ajoute en position 0
            //Sinon, ajout à la fin
            //EDITION PENDANT UN PARCOUR RECURSIF NON AUTORISEE
            if (!Param.IsMenu() && !m_MyMenuList.Contains(Param) && (m_MyMenuList.Count < PersonalisationCte.GetMyMenuEntryMax()))
            {
                Param.AddInMyMenu(iMyMenuPos);
                m_MyMenuList.Add(Param);
                return true;
            }
            return false;
        }

        //Suppression dans la liste d'un ou plusieurs éléments via l'identifiant int 
        public void Remove(List<int> ListData)
        {
            HMIData Param = null;
            // All ids are resolved against the positions as they were before any removal, because
            // the positions are only renumbered after the loop ends.
            ListData.Sort();
            foreach (int Data in ListData)
            {
                if ((Param = GetMyMenuParam(Data)) != null)
                {
                    Param.RemoveFromMyMenu();
                    m_MyMenuList.Remove(Param);
                }
            }

            UpdateMyMenuPositions();
        }

        /// <summary>
        /// Renumbers positions 0..n-1 in list order. This keeps the rule that an item's position
        /// equals its index in the list.
        /// </summary>
        private void UpdateMyMenuPositions()
        {
            int iMyMenuPos = 0;
            foreach (HMIData Param in m_MyMenuList)
            {
                Param.AddInMyMenu(iMyMenuPos++);
            }
        }

        private void ClearMyMenuList()
        {
            for (int i = 0; i < m_MyMenuList.Count; i++)
            {
                m_MyMenuList[i].RemoveFromMyMenu();
            }
            m_MyMenuList.Clear();

            UpdateMyMenuPositions();
        }

        // Removes the element
        private void Remove(HMIData MyMenuItem)
        {
            MyMenuItem.RemoveFromMyMenu();
            m_MyMenuList.Remove(MyMenuItem);
            UpdateMyMenuPositions();
        }


        //Récupération de la liste des données de personnalisation
        public List<HMIData> GetMyMenuList()
        {
            return m_MyMenuList;
        }


        //Suppression de tous les éléments de la liste
        public void RemoveAll()
        {
            // Unlike ClearMyMenuList, this is public. The list is empty afterwards, so no
            // renumbering is needed.
            foreach (HMIData Param in m_MyMenuList)
            {
                Param.RemoveFromMyMenu();
            }
            m_MyMenuList.Clear();
        }

        /// <summary>
        /// Looks up an item by its MyMenu position, not by its list index. Returns null when no
        /// item has that position.
        /// </summary>
        private HMIData GetMyMenuParam(int iIdent)
        {
            foreach (HMIData Param in m_MyMenuList)
            {
                if (Param.GetMyMenuPos() == iIdent)
                    return Param;
            }
            return null;

        }
        #endregion
       
        #region Save Data Model
        private void SaveNodeVisibilityStatus(HMINode Node)
        {
            SaveVisibilityForDataHMI(Node.ParamStatusPty);

            // On parcours récursif jusqu'au noeuds terminaux
            HMINode ChildNode = null;
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                ChildNode = Node.Nodes[i] as HMINode;
                SaveNodeVisibilityStatus(ChildNode);
            }
        }

        private void SaveVisibilityForDataHMI(HMIData hmiData)
        {
            IParameter paramHmiConf0 = null;
            IExtendedAttribute Attr = null;
            if ((paramHmiConf0 = ParameterTool.GetParameter(PersonalisationCte.GetConfigurationHMI(), hmiData.GetHMIIdentName(),kernel)) != null)
            {
                Attr = paramHmiConf0.GetAttribute(PersonalisationCte.GetAttributeHidden());
                // The hidden flag is stored as Boolean.ToString(), which gives "True" or "False".
                Attr.ChangeFromString(this, hmiData.IsHidden().ToString());
            }

            // Menu nodes have no RAM parameter, so only the HMI-side hidden flag is written for
            // them.
            if (!hmiData.IsMenu())
            {
                IParameter paramConf0 = null;
                IExtendedAttribute Attr2 = null;
                if ((paramConf0 = ParameterTool.GetParameter(PersonalisationCte.GetConfigurationRAM(), hmiData.GetIdentName(),kernel)) != null)
                {
                    Attr2 = paramConf0.GetAttribute(PersonalisationCte.GetAttributeHidden());
                    Attr2.ChangeFromString(this, hmiData.IsHidden().ToString());
                }
            }
        }

        private void SaveMyMenuPosition(HMIData hmiData)
        {
            IParameter paramHmiConf0 = null;
            // The slot name is the entry prefix followed by the position. Example: position 2
            // gives tv_MyMenu2, which stores the parameter's rank.
            string strHmiParamName = string.Format("{0}{1}", PersonalisationCte.GetHmiMenuEntry(), hmiData.GetMyMenuPos());   // ie tv_MyMenu0
            if ((paramHmiConf0 = ParameterTool.GetParameter(PersonalisationCte.GetConfigurationMyMenuHMI(), strHmiParamName, kernel)) != null)
            {
                IExtendedAttribute Attr = null;
                Attr = paramHmiConf0.GetAttribute(PersonalisationCte.GetAttributeMyMenu());
                Attr.ChangeFromString(this, hmiData.GetRank().ToString());
            }
        }

        private void ResetMyMenuEntry(int iPosition)
        {
            IParameter paramHmiConf0 = null;
            string strHmiParamName = string.Format("{0}{1}", PersonalisationCte.GetHmiMenuEntry(), iPosition); 
            if ((paramHmiConf0 = ParameterTool.GetParameter(PersonalisationCte.GetConfigurationMyMenuHMI(), strHmiParamName, kernel)) != null)
            {
                IExtendedAttribute Attr = null;
                Attr = paramHmiConf0.GetAttribute(PersonalisationCte.GetAttributeMyMenu());
                Attr.ChangeFromString(this, "");
            }
        }
        #endregion

        #region Shared list management

        public List<HMINode> GetSharedItems(HMINode CheckedNode)
        {
            List<HMINode> LstShared = new List<HMINode>();

            foreach (HMINode ItmShared in m_SharedList)
            {
                // Collects every other shared node that shares values with CheckedNode's ident.
                // The node itself is excluded.
                if (ItmShared.CanBeShared(CheckedNode.ParamStatusPty.GetIdentName()) && ItmShared != CheckedNode)
                {
                    LstShared.Add(ItmShared);
                }
            }
            return LstShared;
        }

        private void CheckSharedElement(HMINode Node)
        {
            string strIdent = Node.ParamStatusPty.GetIdentName();
            //Recherche des éléments partagés
            bool Inserted = false;
            foreach (HMINode ItmLeaf in m_LeafList)
            {
                // When a match is found, the earlier leaf is also marked shared. IsShared prevents
                // it from being added to the shared list twice.
                if (ItmLeaf.CanBeShared(strIdent))
                {
                    Inserted = true;
                    // S'il n'est pas déjà en shared list, on l'ajoute
                    if (!ItmLeaf.IsShared())
                    {
                        ItmLeaf.SetShared(true);
                        m_SharedList.Add(ItmLeaf);
                    }
                }
            }

            // S'il appartient déjà à la liste des éléments partagés, on ajoute dans la liste des éléments partagés
            if (Inserted)
            {
                Node.SetShared(true);
                m_SharedList.Add(Node);
            }
            m_LeafList.Add(Node);

        }
        #endregion

        #region Visibility Management
        public void Hide(HMINode Node)
        {
            //Si l'élément est caché, on l'enlève de la liste de personnalisation
            if (Node.ParamStatusPty.IsInMyMenu())
            {
                Remove(Node.ParamStatusPty);
            }

            // S'il n'est pas déjà caché
            if (!Node.ParamStatusPty.IsHidden())
            {
                Node.SetInvisibleAspect(false);
                //S'il partage ses valeurs avec d'autres param
                if (Node.IsShared())
                {
                    List<HMINode> LstShared = null;
                    if ((LstShared = GetSharedItems(Node)) != null)
                    {
                        // On cache les éléments partagés
                        foreach (HMINode Itm in LstShared)
                        {
                            Hide(Itm);
                        }
                    }
                }
            }
        }

        // Cache tous les éléments
        public void HideAll()
        {
            m_RootVisibilityNode.SetInvisibleAspect(true);
            // Every entry leaves MyMenu when everything is hidden.
            ClearMyMenuList();
        }

        public void Show(HMINode Node)
        {
            //Affichage de l'élément
            if (Node.ParamStatusPty.IsMenu())
            {
                Node.SetVisibleAspect(true);
            }
            else
            {
                Node.SetVisibleAspect(false);
            }

            // Affichage du parent
            HMINode Parent = Node;
            // All ancestors are unhidden so the shown entry can be reached in the menu.
            while (Parent.Parent is HMINode)
            {
                Parent = (HMINode)Parent.Parent;
                Parent.ParamStatusPty.Hide = false;
            }

            //S'il partage ses valeurs avec d'autres param
            if (Node.IsShared())
            {
                List<HMINode> LstShared = null;
                if ((LstShared = GetSharedItems(Node)) != null)
                {
                    // On grise les éléments partagés
                    foreach (HMINode Itm in LstShared)
                    {
                        // Shared partners are given the visible aspect with false, so only the
                        // node that was shown is shown fully.
                        Itm.SetVisibleAspect(false);
                    }
                }
            }
        }

        // Affiche tous les éléments
        public void ShowAll()
        {
            m_RootVisibilityNode.SetVisibleAspect(true);
        }

        #endregion

        #region "Service Mgt"
        // Download the special service that triggers the re-writing of the hmi model in the rom and the rem.
        public static void DownloadConfiguration(IKernel kernel)
        {
            // This holds 3 services × 2 data indexes × 4 bytes. Each 4-byte record is 0, 0,
            // service, data index. Example: the second record is 0, 0, 9, 1.
            byte[] InfoField = new byte[(3 * 2 * 4)];

            byte[] apServices = new byte[3];
            apServices[0] = 9;    // Special services for Personalisation.
            apServices[1] = 10;
            apServices[2] = 11;

            int iIndex = 0;
            for (byte iBlockIndex = 0; iBlockIndex < 3; iBlockIndex++)
            {
                for (byte iDataIndex = 0; iDataIndex < 2; iDataIndex++)
                {
                    InfoField[iIndex++] = 0;
                    InfoField[iIndex++] = 0;
                    InfoField[iIndex++] = apServices[iBlockIndex];
                    InfoField[iIndex++] = iDataIndex;
                }
            }
            DownloadFileService.DownloadFiles(InfoField, kernel);
        }

        // Tests if the mymenu datas can be extented
        internal bool IsMyMenuListFull()
        {
            // Uses >= so the list still counts as full if it was somehow filled past the maximum.
            return m_MyMenuList.Count >= PersonalisationCte.GetMyMenuEntryMax();
        }

        #endregion

    }
}
