/*
 * Binds a ChnlData object to the page's controls: the detector channel list, the external-control
 * mode and trigger edge, a grid giving each channel its .cp file, and two display check boxes. The
 * constructor localizes the text, creates the data object and the panel. ref_data moves values
 * from data to the controls or back, depending on its flag. On the write pass it also rebuilds the
 * per-channel hardware settings list. On both passes it copies the external-control settings into
 * every listed channel. The context menu clears the file for the selected grid rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// Page contains main impotant parameters of detectors
    /// </summary>
    public partial class ChnlPage : CtrlPage
    {
        protected bool test = Constant.TEST;
        DalroLorStrs strs = new DalroLorStrs();

        public ChnlPage()
        {
            InitializeComponent();
            {//UI strings
                gbDetector.Text = strs.Channel;
                lbNote.Text = strs.Note;
                gbExternCtrl.Text = strs.ExternCtrl;
                cbextUse.Text = strs.Use;
                rbextStartOnly.Text = strs.StartOnly;
                rbextStartStart.Text = strs.StartStart;
                rbextStartStop.Text = strs.StartStop;
                rbextRise.Text = strs.Rise;
                rbextTrail.Text = strs.Trail;
                cbChnlName.Text = strs.ChnlName;
                cbChnlSignal.Text = strs.ChnlSignal;
                clmCpFile.HeaderText = strs.ChromProcFile;
                clmChnl.HeaderText = strs.ChnlName;
                // The dialog is kept in clmCpFile.Tag, limited to .cp files and starting in the
                // current directory; it is built once here, not per click.
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = strs.ChromProcFile;
                ofd.Filter = g.Filter(".cp");
                ofd.InitialDirectory = Environment.CurrentDirectory;
                clmCpFile.Tag = ofd;
                tsmiResetCp.Text = strs.Reset + "-" + strs.ChromProcFile;
                Name = strs.Channel;
            }
            // ref_data casts data to ChnlData, so it must stay a ChnlData or chn becomes null
            // there.
            data = new ChnlData();
            Shared = true;
            InsPanel = new ChnlPanel(this);
        }

        /// <summary>
        /// Control set sample start status
        /// </summary>
        public void Sample(bool start)
        {

        }
        /// <summary>
        /// Control set analy start status
        /// </summary>
        public void Analy(bool start)
        {

        }

        /// <summary>
        /// When read is true, values flow from data into the controls; when false, from the
        /// controls into data. The base pass runs first.
        /// </summary>
        protected override void ref_data(bool read)
        {
            try
            {
                base.ref_data(read);

                #region reset lbChnls
                // The list is filled only while empty, so later calls keep it unchanged. Only
                // Channel entries of ctrls are added. The note shows when they come from more than
                // one Hard; channels on hards A, A, B set shNote.
                if (lbChnls.Items.Count == 0)
                {
                    bool shNote = false;
                    Hard hd = null;
                    for (int i = 0; i < ctrls.Length; i++)
                    {
                        Channel cn = ctrls[i] as Channel;
                        if (cn == null)
                            continue;
                        if (hd == null)
                            hd = cn.Hard;
                        else if (cn.Hard != hd)
                            shNote = true;
                        lbChnls.Items.Add(cn);
                    }
                    lbNote.Visible = shNote;
                }
                #endregion
                #region ExternCtrl
                ChnlData chn = data as ChnlData;
                if (read)
                {
                    cbextUse.Checked = chn.extUse;
                    // A stored extStyle matching none of the three constants leaves the radio
                    // buttons as they were.
                    if (chn.extStyle == Channel.ExtStart)
                        rbextStartOnly.Checked = true;
                    else if (chn.extStyle == Channel.ExtJudge)
                        rbextStartStart.Checked = true;
                    else if (chn.extStyle == Channel.ExtEnd)
                        rbextStartStop.Checked = true;
                }
                else
                {
                    chn.extUse = cbextUse.Checked;
                    // StartOnly maps to ExtStart and StartStart to ExtJudge; anything else,
                    // including StartStop, falls through to ExtEnd.
                    chn.extStyle = rbextStartOnly.Checked ? Channel.ExtStart :
                        rbextStartStart.Checked ? Channel.ExtJudge :
                        Channel.ExtEnd;
                }
                #endregion

                #region CpFile
                if (read)
                {
                    // Each cpFiles entry has the form "N,path" and is split at its first comma
                    // only, so "2,C:\a,b.cp" gives "2" and "C:\a,b.cp". With no comma, IndexOf
                    // returns -1 and both parts become the whole entry.
                    List<string[]> l = new List<string[]>();
                    for (int i = 0; i < chn.cpFiles.Count; i++)
                    {
                        string[] s = new string[2];
                        string s0 = chn.cpFiles[i];
                        s[0] = s0.Split(',')[0];
                        s[1] = s0.Substring(s0.IndexOf(',') + 1);
                        l.Add(s);
                    }
                    dgvCpFile.Rows.Clear();
                    // One row is added per ctrls entry, Channel or not. Row i matches ctrls[i]
                    // because the rows were just cleared.
                    for (int i = 0; i < ctrls.Length; i++)
                    {
                        int j = dgvCpFile.Rows.Add();
                        dgvCpFile.Rows[i].Cells[clmChnl.Index].Value = ctrls[i].Name;
                        dgvCpFile.Rows[i].Cells[clmChnl.Index].Tag = ctrls[i];
                        for (int k = 0; k < l.Count; k++)
                        {
                            // Entries are matched on the channel number as text. If several
                            // entries share a number, the last one wins.
                            if (ctrls[i].N.ToString().Equals(l[k][0]))
                            {
                                // The cell shows the bare file name, while its Tag keeps the full
                                // path that the write pass saves.
                                dgvCpFile.Rows[i].Cells[clmCpFile.Index].Value = Path.GetFileNameWithoutExtension(l[k][1]);
                                dgvCpFile.Rows[i].Cells[clmCpFile.Index].Tag = l[k][1];
                            }
                        }
                    }
                }
                else
                {
                    // The list is rebuilt from rows whose name cell holds a Channel. A row with no
                    // file has a null Tag, so it is stored as "N," and the channel's CpFile
                    // becomes "".
                    chn.cpFiles.Clear();
                    for (int i = 0; i < dgvCpFile.Rows.Count ; i++)
                    {
                        string s = "";
                        Channel cn = dgvCpFile.Rows[i].Cells[clmChnl.Index].Tag as Channel;
                        if (cn == null)
                            continue;
                        string sj = (string)dgvCpFile.Rows[i].Cells[clmCpFile.Index].Tag;
                        s = cn.N + "," + sj;
                        chn.cpFiles.Add(s);
                        cn.CpFile = sj == null ? "" : sj;
                    }
                }
                #endregion
                #region checkbox chnl name and chnl signal value
                if (read)
                {
                    cbChnlName.Checked = chn.shChnlName;
                    cbChnlSignal.Checked = chn.shChnlSignal;
                }
                else
                {
                    chn.shChnlName = cbChnlName.Checked;
                    chn.shChnlSignal = cbChnlSignal.Checked;
                }
                #endregion
                #region store HdSets from Channels
                if (!read)
                {
                    // Emptied and rebuilt on each write. Channels lacking a smoothing or Hamming
                    // object are left out.
                    Array.Resize<HdSets>(ref chn.hdSets, 0);
                    for (int i = 0; i < ctrls.Length; i++)
                    {
                        Channel cn = ctrls[i] as Channel;
                        if (cn == null || cn.Smoo == null || cn.Hamm == null)
                            continue;
                        HdSets hs = new HdSets();
                        hs.name = cn.ToString();
                        hs.filterNo = cn.FilterNo;
                        hs.smooth = cn.Smoo.WinWidth;
                        hs.wa = cn.Hamm.Wa;
                        hs.wb = cn.Hamm.Wb;
                        g.Append<HdSets>(ref chn.hdSets, hs);
                    }
                }
                #endregion
                // This runs on read as well, so values just loaded from data reach the channels at
                // once.
                for (int i = 0; i < lbChnls.Items.Count; i++)
                {
                    Channel cn = lbChnls.Items[i] as Channel;
                    if (cn == null) continue;
                    cn.extUse = chn.extUse;
                    cn.extStyle = chn.extStyle;
                }
            }
            catch (Exception ex)
            {
                // Logs the error, shows the message, then rethrows to the caller.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns "" when the base result is null or empty. Failures are logged and shown, then
        /// returned as the message text rather than thrown.
        /// </summary>
        public override string BatchCommand(bool set)
        {
            try
            {
                string res = base.BatchCommand(set);
                if (!string.IsNullOrEmpty(res)) return res;
                return "";
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.Message);
                return ex.Message;
            }
        }

        public override void CtrlsEnabledChanged(bool enabled)
        {
            base.CtrlsEnabledChanged(enabled);
            // The grid is enabled exactly when the flag is false.
            dgvCpFile.Enabled = !enabled;
        }

        /// <summary>
        /// Sets both the shown name and the stored path of each selected row to "". The next write
        /// pass then saves "N," for that channel.
        /// </summary>
        private void cmsCp_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvCpFile.RowCount; i++)
            {
                DataGridViewRow dgvr = dgvCpFile.Rows[i];
                if (!dgvr.Selected) continue;
                DataGridViewCell cell = null;
                if (sender == tsmiResetCp)
                    cell = dgvr.Cells[clmCpFile.Index];
                cell.Value = cell.Tag = "";
            }
        }
    }
}
