/*
 * Builds a fixed-size modal form with a two-column grid (a read-only name and an editable check
 * box) above OK and Cancel buttons. Subclasses fill it through AddRow in their constructors, move
 * checks in and out by row index with SetChecked and IsChecked, and override OnAccept to copy the
 * checks back into their own data. OnLoad sizes the grid to the rows added by then. The OK click
 * commits any pending cell edit, clears the cancelled flag and then calls OnAccept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraphicsUtility.UI
{
    /// <summary>
    /// Modal grid of names with one check column and OK / Cancel: the common part of the
    /// SelectChannels and TransferAxis dialogs. Closing it any way but OK counts as cancelled.
    /// </summary>
    public class CheckListDialog : Form
    {
        private DataGridView grid = new DataGridView();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();
        /// <summary>
        /// Stays true unless OK is clicked, so closing through Cancel, Esc or the title bar reads
        /// as cancelled.
        /// </summary>
        private bool actionCanceled = true;

        public CheckListDialog(string title, string checkHeader)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            grid.Location = new Point(12, 12);
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersHeight = 28;
            grid.RowTemplate.Height = 30;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.HeaderText = "Channels";
            colName.ReadOnly = true;
            colName.FillWeight = 150;
            DataGridViewCheckBoxColumn colCheck = new DataGridViewCheckBoxColumn();
            colCheck.HeaderText = checkHeader;
            colCheck.FillWeight = 90;
            grid.Columns.Add(colName);
            grid.Columns.Add(colCheck);

            btnOk.Text = "OK";
            // Setting DialogResult closes the modal form once the Click handler below has run.
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(grid);
            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        protected void AddRow(string name, bool isChecked)
        {
            grid.Rows.Add(name, isChecked);
        }

        protected void SetChecked(int row, bool isChecked)
        {
            grid.Rows[row].Cells[1].Value = isChecked;
        }

        protected bool IsChecked(int row)
        {
            // Convert.ToBoolean turns a null cell value into false.
            return Convert.ToBoolean(grid.Rows[row].Cells[1].Value);
        }

        /// <summary>Takes the checks over once the user confirms.</summary>
        protected virtual void OnAccept()
        {
        }

        public bool isActionCanceled()
        {
            return actionCanceled;
        }

        /// <summary>One 30-pixel row per name, so every row shows without scrolling.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The height is 30 for the header, 30 per row and 4 for borders, so three rows give 30
            // + 90 + 4 = 124 pixels.
            grid.Size = new Size(320, 30 + grid.Rows.Count * 30 + 4);
            int buttonTop = grid.Bottom + 10;
            btnOk.Location = new Point(grid.Left, buttonTop);
            btnCancel.Location = new Point(grid.Right - btnCancel.Width, buttonTop);
            this.ClientSize = new Size(grid.Right + 12, buttonTop + 34);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits a check box the user has just clicked while its cell is still in edit mode;
            // without this, the last click could be missing from IsChecked.
            grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            grid.EndEdit();
            actionCanceled = false;
            OnAccept();
        }
    }
}
