/*
 * Lets the user pick a fixed or image header and one of three footers: fixed, fixed with report
 * info, or custom text. A caller sets HeaderImagePath, Footer, IsFixedFooterWithReportInfo and
 * ReportInfoOnPage before showing the form. The Load handler maps these values onto the radio
 * buttons, and Set copies the buttons back into the properties and closes. Cancel closes without
 * copying anything back, though loading an image has already changed HeaderImagePath and written a
 * file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data.OleDb;
using GraphicsUtility;
using System.IO;


namespace LMView
{
    public partial class HeaderFooter : Form
    {
        /// <summary>
        /// Empty is what Load reads as one of the two fixed footers, and any other value selects
        /// the custom footer.
        /// </summary>
        string sFooter = "";
        string sHeader = "";
        bool bIsFixedHeader = true;
        bool bIsFixedFooter = true;
        bool bIsFixedFooterWithReportInfo = true;
        Image imgHeader = null;
        string sImageHeaderPath = "";

        public HeaderFooter()
        {
            InitializeComponent();
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            IsFixedFooter = rbtnFixedFooter.Checked;
            IsFixedHeader = rbtnFixedHeader.Checked;
            IsFixedFooterWithReportInfo = rbtnFixedFooterWithReportGenInfo.Checked;

            // The footer text is taken from the box whenever the plain fixed footer is not chosen.
            if (!IsFixedFooter)
                sFooter = rtxtboxFooter.Text;
            else
                sFooter = "";

            if (rbtnFixedFooterWithReportGenInfo.Checked)
                IsFixedFooterWithReportInfo = true;
            else
                IsFixedFooterWithReportInfo = false;


            // Header receives the path of the saved image copy, so an empty Header stands for the
            // fixed header.
            if (!IsFixedHeader)
                sHeader = sImageHeaderPath;
            else
                sHeader = "";
            this.Close();
        }

        public string Footer
        {
            get { return sFooter; }
            set { sFooter = value; }
        }

        public string Header
        {
            get { return sHeader; }
            set { sHeader = value; }
        }

        public bool IsFixedHeader
        {
            get { return bIsFixedHeader; }
            set { bIsFixedHeader = value; }
        }

        public bool IsFixedFooter
        {
            get { return bIsFixedFooter; }
            set { bIsFixedFooter = value; }
        }

        public bool IsFixedFooterWithReportInfo
        {
            get { return bIsFixedFooterWithReportInfo; }
            set { bIsFixedFooterWithReportInfo = value; }
        }

        /// <summary>
        /// This is the combo index, 0 for "All" and 1 for "LastPage". Setting a value outside -1 to
        /// 1 makes the ComboBox throw ArgumentOutOfRangeException.
        /// </summary>
        public int ReportInfoOnPage
        {
            get
            {
                return cmbReportInfoOn.SelectedIndex;
            }
            set
            {
                cmbReportInfoOn.SelectedIndex = value; 
            }
        }

        public string HeaderImagePath
        {
            get { return sImageHeaderPath; }
            set { sImageHeaderPath = value; }
        }


        private void HeaderFooter_Load(object sender, EventArgs e)
        {
            // A null, empty or missing path means the fixed header. Any other path must name a
            // readable image, because Image.FromFile throws otherwise.
            if (HeaderImagePath == "" || HeaderImagePath == null || !File.Exists(HeaderImagePath))
            {
                rbtnFixedHeader.Checked = true;
                rbtnImageHeader.Checked = false;
                picboxHeader.Enabled = false;
                btnLoadImage.Enabled = false;
            }
            else
            {
                rbtnFixedHeader.Checked = false;
                rbtnImageHeader.Checked = true;
                picboxHeader.Enabled = true;
                btnLoadImage.Enabled = true;
                Image img;
                // Copying into a new Bitmap and disposing the loaded image releases the file lock
                // that Image.FromFile holds. This lets btnLoadImage later overwrite the same file.
                using (Image imgFile = Image.FromFile(HeaderImagePath))
                    img = new Bitmap(imgFile);
                picboxHeader.Image = img;
            }

            // An empty footer means the plain fixed footer when the report-info flag is false, and
            // the fixed footer with report info when it is true. Any non-empty footer selects the
            // custom footer and is shown in the box.
            if (sFooter == "" && !IsFixedFooterWithReportInfo)
            {
                rbtnFixedFooter.Checked = true;
                rbtnFixedFooterWithReportGenInfo.Checked = false;
                rbtnCustomFooter.Checked = false;
                rtxtboxFooter.Enabled = false;
            }
            else if (sFooter == "" && IsFixedFooterWithReportInfo)
            {
                rbtnFixedFooter.Checked = false;
                rbtnFixedFooterWithReportGenInfo.Checked = true;
                rbtnCustomFooter.Checked = false;
                rtxtboxFooter.Enabled = false;
            }
            else
            {
                rbtnFixedFooter.Checked = false;
                rbtnFixedFooterWithReportGenInfo.Checked = false;
                rbtnCustomFooter.Checked = true;
                rtxtboxFooter.Enabled = true;
                rtxtboxFooter.Text = sFooter;
            }

            // A caller that never set ReportInfoOnPage gets "All".
            if (cmbReportInfoOn.SelectedIndex < 0)
                cmbReportInfoOn.SelectedIndex = 0;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.RestoreDirectory = true;
            ofd.Title = "Open Image File";
            ofd.FileName = "";
            ofd.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileName != "")
                {
                    string ImgPath = ofd.FileName;
                    Image img = Image.FromFile(ImgPath);
                    picboxHeader.Image = img;
                    // The copy is named from the startup folder, "Header" and the last four
                    // characters of the chosen path. For example, "C:\pics\logo.png" becomes
                    // "<startup>\Header.png", so each load can replace the previous copy of that
                    // type.
                    HeaderImagePath = Application.StartupPath + @"\Header" + ImgPath.Substring(ImgPath.Length - 4);

                    // HeaderImagePath was just assigned, so this writes the image to that copy
                    // path.
                    img.Save(sImageHeaderPath);
                }
            }
        }

        /// <summary>
        /// The image controls are usable only while the image header is chosen.
        /// </summary>
        private void rbtnImageHeader_CheckedChanged(object sender, EventArgs e)
        {
            picboxHeader.Enabled = rbtnImageHeader.Checked;
            btnLoadImage.Enabled = rbtnImageHeader.Checked;
        }

        private void rbtnCustomFooter_CheckedChanged(object sender, EventArgs e)
        {
            // The text box is editable only for the custom footer.
            rtxtboxFooter.Enabled = rbtnCustomFooter.Checked;
        }
    }
}
