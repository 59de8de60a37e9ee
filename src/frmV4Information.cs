/*
 * Shows the former tool's importable projects in a read-only two-column grid, one row for each
 * entry of JalvirixV4.SupportedProjects: fields 0 and 1 of an entry, joined by " - ", go in the
 * first cell and fields 2 and 3 in the second. The form is owned by the main form and centred over
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;

namespace QuameTix
{
    /// <summary>
    /// The projects of the former configuration tool that can be imported: each pair of the
    /// former tool and the pair of this program it becomes (JalvirixV4.SupportedProjects).
    /// </summary>
    public class frmV4Information : MetroForm
    {
        private DataGridView dgv_v4Projects;

        public frmV4Information()
        {
            this.Owner = (Form)Program.GetMainForm(null);
            InitializeComponent();
            foreach (string[] pair in JalvirixV4.SupportedProjects)
            {
                // Every entry needs at least four fields; a shorter one throws
                // IndexOutOfRangeException here and the form is never built.
                dgv_v4Projects.Rows.Add(pair[0] + " - " + pair[1], pair[2] + " - " + pair[3]);
            }
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        private void InitializeComponent()
        {
            this.dgv_v4Projects = new DataGridView();
            this.dgv_v4Projects.AllowUserToAddRows = false;
            this.dgv_v4Projects.ReadOnly = true;
            this.dgv_v4Projects.RowHeadersVisible = false;
            this.dgv_v4Projects.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_v4Projects.Columns.Add("c_v4Project", "Linkbox project");
            this.dgv_v4Projects.Columns.Add("c_project", "Imported as");
            this.dgv_v4Projects.Location = new Point(20, 60);
            this.dgv_v4Projects.Size = new Size(460, 260);
            this.dgv_v4Projects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv_v4Projects.Name = "dgv_v4Projects";
            this.ClientSize = new Size(500, 340);
            this.Controls.Add(this.dgv_v4Projects);
            this.Name = "frmV4Information";
            this.Text = "Supported projects";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
