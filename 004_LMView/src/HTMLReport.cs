/*
 * Collects the settings for an HTML report of the batch loaded in the main view and writes that
 * report to a file the user picks. The Report button stays disabled until Save... has set a file
 * name. Report checks the title and, when MKT is "Yes", the activation energy. It then passes
 * every setting, both tables of the view and a PNG path beside the page to LittleMasterReport, and
 * calls print inside a writer that is closed before the success message. Any exception is logged
 * and reported, and the dialog stays open so the user can try again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LMView
{
	/// <summary>
	/// The HTML report dialog of "Generate HTML Report": title, company, summary, MKT and graph
	/// are chosen here, and LittleMasterReport writes the loaded batch into the page chosen.
	/// </summary>
	public class HTMLReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main view whose littleMasterTable and minMaxTable feed the report; it is also passed to
		/// LittleMasterReport itself.
		/// </summary>
		private LMView lmDisp;
		private TextBox txtBoxReportTitle, txtBoxCompanyName, textBoxSummary, txtBoxActivationEnergy, txtBoxReportName;
		private ComboBox cmbIsMKT;
		private CheckBox ckbImportGraph;
		private Button btnSave, btnReport, btnCancel;

		/// <summary>
		/// Empty until Save... succeeds; btnReport is enabled only at that point, so
		/// btnReport_Click never opens a writer on "".
		/// </summary>
		string htmlReportName = "";

		public HTMLReport(LMView lmdisp)
		{
			InitializeComponent();
			lmDisp = lmdisp;
		}

		/// <summary>
		/// SelectedIndex is set only after the handler is attached and txtBoxActivationEnergy
		/// exists, because setting it raises SelectedIndexChanged, which reads that box; starting
		/// on "No" leaves the box disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.Text = "HTML Report";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ClientSize = new Size(460, 330);

			txtBoxReportTitle = AddField("Report Title", 12);
			txtBoxCompanyName = AddField("Company Name", 42);
			textBoxSummary = AddField("Summary", 72);
			textBoxSummary.Multiline = true;
			textBoxSummary.Height = 80;

			this.Controls.Add(new Label { Text = "MKT", Location = new Point(12, 165), AutoSize = true });
			cmbIsMKT = new ComboBox { Location = new Point(170, 162), Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
			cmbIsMKT.Items.AddRange(new object[] { "Yes", "No" });
			cmbIsMKT.SelectedIndexChanged += new EventHandler(cmbIsMKT_SelectedIndexChanged);
			this.Controls.Add(cmbIsMKT);
			txtBoxActivationEnergy = AddField("Activation Energy", 192);
			cmbIsMKT.SelectedIndex = 1;

			ckbImportGraph = new CheckBox { Text = "Import Graph", Location = new Point(170, 220), AutoSize = true };
			this.Controls.Add(ckbImportGraph);

			txtBoxReportName = AddField("Report Name", 250);
			txtBoxReportName.ReadOnly = true;
			txtBoxReportName.Width = 190;
			btnSave = new Button { Text = "Save...", Location = new Point(365, 248), Size = new Size(80, 24) };
			btnSave.Click += new EventHandler(btnSave_Click);

			btnReport = new Button { Text = "Report", Location = new Point(270, 290), Size = new Size(85, 28), Enabled = false };
			btnReport.Click += new EventHandler(btnReport_Click);
			btnCancel = new Button { Text = "Cancel", Location = new Point(360, 290), Size = new Size(85, 28), DialogResult = DialogResult.Cancel };
			this.Controls.AddRange(new Control[] { btnSave, btnReport, btnCancel });
			this.CancelButton = btnCancel;
		}

		/// <summary>
		/// Adds a label in the left column, three pixels lower so its text lines up with the box,
		/// and returns the text box placed at x 170.
		/// </summary>
		private TextBox AddField(string label, int top)
		{
			this.Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
			TextBox textBox = new TextBox { Location = new Point(170, top), Width = 275 };
			this.Controls.Add(textBox);
			return textBox;
		}

		private void cmbIsMKT_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The energy box can be edited only for MKT; choosing "Yes" refills the default each
			// time, while "No" keeps the text but btnReport_Click ignores it.
			txtBoxActivationEnergy.Enabled = cmbIsMKT.Text == "Yes";
			if (cmbIsMKT.Text == "Yes")
				txtBoxActivationEnergy.Text = "83.144";
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.RestoreDirectory = true;
			sfd.Title = "Save HTML File";
			sfd.FileName = "";
			sfd.Filter = "HTML File|*.html";
			// A cancelled dialog or an empty name keeps the previous choice and the Report
			// button's state.
			if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "")
			{
				htmlReportName = sfd.FileName;
				txtBoxReportName.Text = htmlReportName;
				btnReport.Enabled = true;
			}
		}

		private void btnReport_Click(object sender, EventArgs e)
		{
			// Only the title is required; company and summary may be empty.
			if (txtBoxReportTitle.Text == "")
			{
				MyMessageBox.ShowBox("Report Title can not be blank.", "HTML Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
				return;
			}
			double activationEnergy = 0;
			// Because of the &&, TryParse runs only for MKT "Yes"; with "No" activationEnergy
			// stays 0 and is never passed on, and text such as "abc" stops the report only when
			// MKT is on.
			if (cmbIsMKT.Text == "Yes" && !double.TryParse(txtBoxActivationEnergy.Text, out activationEnergy))
			{
				MyMessageBox.ShowBox("Enter valid Activation Energy.", "HTML Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
				return;
			}
			try
			{
				// The false argument overwrites an existing file; disposing the writer at the end
				// of the block flushes the page before the success message.
				using (StreamWriter printWriter = new StreamWriter(htmlReportName, false))
				{
					LittleMasterReport littleMasterReport = new LittleMasterReport(lmDisp);
					littleMasterReport.setPrintWriter(printWriter);
					littleMasterReport.setReportTitle(txtBoxReportTitle.Text);
					littleMasterReport.setSummary(textBoxSummary.Text);
					littleMasterReport.setCompanyName(txtBoxCompanyName.Text);
					// The same parsed energy goes to both setters, and only when MKT is on; setMKT
					// below gets the flag in either case.
					if (cmbIsMKT.Text == "Yes")
					{
						littleMasterReport.setActivationEnergy(activationEnergy);
						littleMasterReport.setMkt(activationEnergy);
					}
					littleMasterReport.setMKT(cmbIsMKT.Text == "Yes");
					littleMasterReport.setImportGraph(ckbImportGraph.Checked);
					littleMasterReport.setLittleMasterTable(lmDisp.littleMasterTable());
					littleMasterReport.setMinMaxTable(lmDisp.minMaxTable());
					// The chart image sits beside the page, which names it by file name only.
					littleMasterReport.setChartPath(Path.ChangeExtension(htmlReportName, "png"));
					littleMasterReport.print();
				}
				MyMessageBox.ShowBox(htmlReportName + " html File Created.", "HTML Report", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Information);
				// OK is set before closing so the caller of ShowDialog can tell a written report
				// from Cancel.
				this.DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// Covers failures both in opening the file and in printing; the message is logged
				// and the dialog is left open.
				Logger.Log("HTMLReport : " + ex.Message);
				MyMessageBox.ShowBox("HTML report is not Created.", "Error", MyMessageBox.MyMessageButtons.OK, MyMessageBox.MyMessageIcon.Error);
			}
		}
	}
}
