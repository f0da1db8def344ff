/*
 * A borderless dialog that lists every defect returned by DefectADO, lets the user tick those
 * found on a failed test, and records them against one test record. The constructor fills the
 * checked list and, in the same order, a list of defect ids, so a ticked index maps straight to
 * its defect id on submit. Submit saves one TestingDefects row per ticked item, increments the
 * record's rework number and asks IdMappingADO to scrap the device once that number reaches 3.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;

namespace LMView
{
    public partial class LMJobCardDefect : Form
    {
        int iTestRecord;
        /// <summary>
        /// Parallel to chkboxDefects.Items: position i in the list box is the defect whose id sits
        /// at position i here, so both must be filled together.
        /// </summary>
        List<int> defectIdLst;
        /// <summary>
        /// Stage passed in by the caller and stored with every defect saved from this dialog.
        /// </summary>
        JobCardConstants.enumStage objEnum;


        public LMJobCardDefect(int iTestRecord, JobCardConstants.enumStage objEnumStage)
        {
            objEnum = objEnumStage;
            defectIdLst = new List<int>();
            this.iTestRecord = iTestRecord;
            // Must run before the loop below, because chkboxDefects only exists once
            // InitializeComponent has created it.
            InitializeComponent();
            //fill the check box list


              com.dalrodor.lmview.ado.DefectADO objDefectADO = new com.dalrodor.lmview.ado.DefectADO();
              List<com.dalrodor.lmview.ado.Defect> defectsLst = objDefectADO.GetAllDefects();
            for (int i = 0; i < defectsLst.Count; i++)
            {
                defectIdLst.Add(defectsLst[i].defect_id);

                // Each part is padded to at least two digits: category 3, subcode 12, injection
                // stage 1 give "031201".
                String strDefectCateoryCode  = defectsLst[i].defect_catecory_code.ToString("D2");
                String strDefectSubCode = defectsLst[i].defect_subcode.ToString("D2");                
                String strInjectionStageCode = defectsLst[i].defect_injection_stage_code.ToString("D2");
                String strInjectionStageDefectCode = strDefectCateoryCode + strDefectSubCode + strInjectionStageCode;

                chkboxDefects.Items.Add(strInjectionStageDefectCode + "-" + defectsLst[i].defect_description);

            }
        }

        private void LMJobCardDefect_Load(object sender, EventArgs e)
        {

        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless at least one defect is ticked; otherwise the user is
            // prompted and the dialog stays open.
            if (chkboxDefects.CheckedIndices.Count > 0)
            {
                com.dalrodor.lmview.ado.TestRecord objTestRecord = new com.dalrodor.lmview.ado.TestRecord();
                com.dalrodor.lmview.ado.TestRecordADO objTestRecordADO = new com.dalrodor.lmview.ado.TestRecordADO();

                objTestRecord = objTestRecordADO.GetTestRecordForTestRecordId(iTestRecord);
                
                // Every defect from this submit is tagged with the rework number read before the
                // increment: a record at 0 gets its defects saved with 0 and is then updated to 1.
                int iReWorkNumberTemp = objTestRecord.rework_number;
                
                for (int i = 0; i < chkboxDefects.CheckedIndices.Count; i++)
                {
                    int iSelectedIndex = chkboxDefects.CheckedIndices[i];
                    com.dalrodor.lmview.ado.TestingDefectsADO objTestingDefectsADO = new com.dalrodor.lmview.ado.TestingDefectsADO();
                    com.dalrodor.lmview.ado.TestingDefects objTestingDefects = new com.dalrodor.lmview.ado.TestingDefects();

                    // CheckedIndices are list positions, turned into defect ids through the
                    // parallel defectIdLst.
                    objTestingDefects.defect_id = defectIdLst[iSelectedIndex];
                    objTestingDefects.lm_test_record_id = iTestRecord;
                    objTestingDefects.rework_number = iReWorkNumberTemp;
                    objTestingDefects.current_stage = objEnum.GetHashCode();
                    objTestingDefectsADO.SaveTestingDefects(objTestingDefects);
                }

                iReWorkNumberTemp++;
                //update test record with rework number
                objTestRecord.rework_number = iReWorkNumberTemp;
                bool isSaved = objTestRecordADO.UpdateTestRecord(objTestRecord);

                // Checked after the increment, so the submit that moves the count from 2 to 3 is
                // the one that scraps the device.
                if (iReWorkNumberTemp >= 3)
                {
                    com.dalrodor.lmview.ado.IdMapping objIdMappping = new com.dalrodor.lmview.ado.IdMapping();

                    objIdMappping.lmview_test_record_id = iTestRecord;
                    objIdMappping.scrap = true;

                    com.dalrodor.lmview.ado.IdMappingADO objIdMappingADO = new com.dalrodor.lmview.ado.IdMappingADO();
                    bool bUpdated = objIdMappingADO.DeviceScrap(objIdMappping);
                    if (bUpdated)
                        MessageBox.Show("Device scrapped.");
                    else
                        MessageBox.Show("Device not scrapped.");
                }
                // Closes after any submit with a selection, whether or not scrapping succeeded.
                this.Close();
            }
            else
            {
                MessageBox.Show("Please select defects.");
            }
        }
    }
}
