using System;
using System.Drawing;
using System.Windows.Forms;

using obveRa;

namespace SimpleTabs
{
    /// <summary>
    /// Picks wires from the entitled wire tree. The codes set before ShowDialog seed the
    /// selection, which is kept in the wire list itself; the tree shows it and every click
    /// toggles it through the list. OK is refused while no wire is included.
    /// </summary>
    internal class WiresSelectionWnd : Form
    {
        private CBaseWireInfoListME m_Wires;
        internal TreeView m_Tree;
        internal Button m_btnIncludeAll, m_btnExcludeAll, m_btnOK, m_btnCancel;
        private bool m_ShowingChecks;

        public WiresSelectionWnd(CBaseWireInfoListME wires)
        {
            m_Wires = wires;
            Text = "Select Wires";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(350, 480);
            m_Tree = new TreeView { CheckBoxes = true, Location = new Point(5, 5), Size = new Size(340, 435) };
            m_Tree.BeforeCheck += OnBeforeCheck;
            m_btnIncludeAll = Btn("Include All", 5);
            m_btnIncludeAll.Click += delegate { m_Wires.SetAllWires(true); ShowChecks(); };
            m_btnExcludeAll = Btn("Exclude All", 90);
            m_btnExcludeAll.Click += delegate { m_Wires.SetAllWires(false); ShowChecks(); };
            m_btnOK = Btn("OK", 185);
            m_btnOK.Click += OnOK;
            m_btnCancel = Btn("Cancel", 270);
            m_btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(m_Tree);
            CancelButton = m_btnCancel;
            Load += delegate { FillTree(); };
        }

        public string IncludedWireCodes
        {
            get { return m_Wires.GetInclusiveWires(); }
            set { m_Wires.SetAllWires(false); m_Wires.SetInclusiveWires(value); }
        }

        public string ExcludedWireCodes
        {
            get { return m_Wires.GetExclusiveWires(); }
            set { m_Wires.SetAllWires(true); m_Wires.SetExclusiveWires(value); }
        }

        public bool AllWiresIncluded
        {
            get { return m_Wires.IsAllWiresIncluded(); }
        }

        private Button Btn(string text, int x)
        {
            Button btn = new Button { Text = text, Location = new Point(x, 448), Width = 75 };
            Controls.Add(btn);
            return btn;
        }

        /// <summary>Base wires with their sub-wires beneath; each node's Tag is its wire.</summary>
        private void FillTree()
        {
            m_Tree.Nodes.Clear();
            for (int i = 0; i < m_Wires.GetBaseWireInfoCount(); i++)
            {
                CBaseWireInfoME bw = m_Wires.GetBaseWireInfoByIndex(i);
                TreeNode nd = m_Tree.Nodes.Add(bw.DisplayWireID() + " - " + bw.WireDescription());
                nd.Tag = bw;
                for (int j = 0; j < bw.GetSubWireCount(); j++)
                {
                    CWireInfoME sw = bw.GetSubWireByIndex(j);
                    nd.Nodes.Add(sw.DisplayWireID() + " - " + sw.WireDescription()).Tag = sw;
                }
            }
            m_Tree.ExpandAll();
            ShowChecks();
        }

        private void ShowChecks()
        {
            m_ShowingChecks = true;
            foreach (TreeNode nd in m_Tree.Nodes)
            {
                nd.Checked = (nd.Tag as CWireInfoME).GetInclude();
                foreach (TreeNode swnd in nd.Nodes)
                {
                    swnd.Checked = (swnd.Tag as CWireInfoME).GetInclude();
                }
            }
            m_ShowingChecks = false;
        }

        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // A user's click toggles the wire in the list, which may change its base wire or
            // sub-wires too, and the tree is redrawn from the list. Checks set by the redraw pass
            // (Mono reports the clicked node's redraw with the click's action too).
            if (TreeViewAction.Unknown != e.Action && !m_ShowingChecks)
            {
                e.Cancel = true;
                m_Wires.ToggleInclude(e.Node.Tag as CWireInfoME);
                ShowChecks();
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            if (0 == m_Wires.GetInclusiveWires().Length)
            {
                MessageBox.Show("Select at least one wire.");
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
