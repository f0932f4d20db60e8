/*
 * Modal dialog that edits the include flags of a CBaseWireInfoListME, shown as a two-level tree of
 * base wires and their sub-wires. The constructor sets every flag, applies wireCodes on top, and
 * builds the tree. Each node's Tag holds its wire object. User checks do not change a node
 * directly: they toggle the wire in the list, and the whole tree is then refreshed from the list's
 * flags. OK requires at least one included wire.
 */
using System;
using System.Windows.Forms;

using obveRa;

namespace LormeLor
{
    public partial class WiresSelectionForm : Form
    {
        #region construction stuff

        /// <summary>
        /// This is the caller's object, not a copy. Cancel only sets the dialog result, so the list
        /// keeps any flags changed while the form was open.
        /// </summary>
        private CBaseWireInfoListME baseWireInfoList;

        public WiresSelectionForm(CBaseWireInfoListME baseWireList, string wireCodes, bool inclusive)
        {
            InitializeComponent();
            baseWireInfoList = baseWireList;
            // In inclusive mode every wire starts off before SetInclusiveWires applies wireCodes.
            // Otherwise every wire starts on before SetExclusiveWires applies them.
            if (inclusive)
            {
                baseWireInfoList.SetAllWires(false);
                baseWireInfoList.SetInclusiveWires(wireCodes);
            }
            else
            {
                baseWireInfoList.SetAllWires(true);
                baseWireInfoList.SetExclusiveWires(wireCodes);
            }
            PopulateTheTree();
            ExpandAllWires();
        }

        private void PopulateTheTree()
        {
            // The tree is cleared first so it mirrors the list exactly. A count of zero leaves it
            // empty.
            wireTree.Nodes.Clear();
            int baseWireCount = baseWireInfoList.GetBaseWireInfoCount();
            if ( 0 < baseWireCount )
            {
                
                for (int i = 0; i < baseWireCount; i++)
                {
                    CBaseWireInfoME bw = baseWireInfoList.GetBaseWireInfoByIndex(i);
                    TreeNode nd = wireTree.Nodes.Add(bw.WireDescription());
                    nd.Checked = bw.GetInclude();
                    // The Tag links each node back to its wire, so the check handler and the
                    // refresh can read or toggle its include flag.
                    nd.Tag = bw;
                    int subWireCount = bw.GetSubWireCount();
                    if (0 < subWireCount)
                    {
                        for (int j = 0; j < subWireCount; j++)
                        {
                            CWireInfoME sw = bw.GetSubWireByIndex(j);
                            TreeNode swnd = nd.Nodes.Add(sw.WireDescription());
                            swnd.Checked = sw.GetInclude();
                            swnd.Tag = sw;
                        }
                    }
                }
            }

        }

        #endregion

        #region public properties

        public CBaseWireInfoListME BaseWireInfoList
        {
            get
            {
                return baseWireInfoList;
            }
        }

        #endregion

        #region form events

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            // An empty result from GetInclusiveWires keeps the form open with a message instead of
            // returning OK.
            if (0 == baseWireInfoList.GetInclusiveWires().Length)
            {
                MessageBox.Show("You have exclude all wires, please select at least on wire source!!");
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void includeAllBtn_Click(object sender, EventArgs e)
        {
            baseWireInfoList.SetAllWires(true);
            UpdateTreeNodesWithData();
        }

        private void excludeAllBtn_Click(object sender, EventArgs e)
        {
            baseWireInfoList.SetAllWires(false);
            UpdateTreeNodesWithData();
        }
        #endregion

        private void UpdateTreeNodesWithData()
        {
            // update tree to reflect the changes
            foreach (TreeNode nd in wireTree.Nodes)
            {
                // Every node is set from its wire's flag, so any related wires that a toggle
                // changed are shown correctly too.
                nd.Checked = (nd.Tag as CWireInfoME).GetInclude();
                foreach (TreeNode swnd in nd.Nodes)
                {
                    swnd.Checked = (swnd.Tag as CWireInfoME).GetInclude();
                }
            }
        }

        private void ExpandAllWires()
        {
            wireTree.ExpandAll();
        }

        /// <summary>
        /// User clicks are cancelled, and the toggle is applied through the list, which may change
        /// related wires. The tree is then redrawn. Checks set in code pass through: on .NET they
        /// arrive with Action Unknown, but Mono repeats the click's action for the clicked node,
        /// so the redraw is also let through by redrawing.
        /// </summary>
        private void wireTree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (TreeViewAction.Unknown != e.Action && !redrawing)
            {
                // Cancelling stops the click from changing the node itself. The refresh below sets
                // the node from the list instead.
                e.Cancel = true;
                CWireInfoME wi = e.Node.Tag as CWireInfoME;
                baseWireInfoList.ToggleInclude(wi);
                redrawing = true;
                UpdateTreeNodesWithData();
                redrawing = false;
            }
        }

        /// <summary>
        /// Set only while the handler refreshes the tree, so the check events raised by that
        /// refresh skip the toggle branch.
        /// </summary>
        private bool redrawing;
    }
}
