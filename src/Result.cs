/*
 * A grid pane over a list of leads: AddData and the Datas setter both rebind the grid, so it shows
 * the list's current contents after either call.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    // The results pane: the leads kept so far, shown in a grid.
    public class Result : UserControl
    {
        private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private List<Lead> datas = new List<Lead>();

        public Result()
        {
            Controls.Add(Grid);
        }

        public List<Lead> Datas
        {
            get { return datas; }
            set { datas = value; ShowDatas(); }
        }

        public void AddData(Lead lead)
        {
            datas.Add(lead);
            ShowDatas();
        }

        private void ShowDatas()
        {
            // Resetting to null first forces a rebind; assigning the same list object again would
            // not refresh the rows.
            Grid.DataSource = null;
            Grid.DataSource = datas;
        }
    }
}
