/*
 * Handles the chromatogram window's manual integration, its integration table, the result-page
 * settings and the combined summary columns. A manual operation starts in tsBtnInteg_Click, which
 * records the checked button in btnManuInteg and sets display state 1. The graph then reports two
 * picked points to OnDisIntegEnd, which builds or refills an integration row and passes the
 * confirm dialog's result to ItgConfirm. Cancelling, or starting another operation, goes through
 * ResetIntegState. Table edits keep a snapshot copy so gvInteg_End can either log the change or
 * roll it back. Result-page handlers write into CurChrom.tpProc.rltSet, recompute, call WinRefresh
 * and add an audit line through TrailResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using H = HardCtrl;
using SysVI;

using BELRARIA.Data;
using BELRARIA.Report;

namespace BELRARIA.ChromProc
{
    public partial class ChmGnlWin : Form
    {
        #region 窗事件

        //----------------------------------------------------------------
        // 窗事件
        //----------------------------------------------------------------
        void OnDisIntegEnd(PointF lg1, PointF lg2)
        {
            // When Sensor is set, the operation comes from the row the confirm dialog already
            // holds. Only the dialog's value text is recomputed from the two new points before the
            // dialog is shown again.
            if (Sensor)
            {
                ItgOperate operate;
                operate = dlgItgConfirm.itgRow.operate;
                float tempf = 0.0f;
                // The detection delay takes a plain time span, the peak widths take the span times 60
                // (1.5 to 1.52 gives 1.2), and the thresholds take the signal difference.
                if (operate == ItgOperate.gblDtecDelay) tempf = Math.Abs(lg1.X - lg2.X);
                else if (operate == ItgOperate.gblPeakWidth || operate == ItgOperate.pkWidth || operate == ItgOperate.pkHalfWidth) tempf = 60.0f * Math.Abs(lg1.X - lg2.X);
                else if (operate == ItgOperate.gblThreshold || operate == ItgOperate.pkThreshold) tempf = Math.Abs(lg1.Y - lg2.Y);
                // Formatted with four decimals, so 1.2 shows as "1.2000". An operation outside the
                // three groups above leaves tempf at 0 and shows "0.0000".
                dlgItgConfirm.tbValue.Text = tempf.ToString("0.0000");
                // The dialog's result is handed to ItgConfirm, which acts on accept or cancel.
                ItgConfirm(dlgItgConfirm.ShowDialog());
            }
            else
            {
                // Without Sensor, a new row is built from the operation held in the ItgBtnTag of
                // btnManuInteg, which tsBtnInteg_Click set when the operation began.
                ItgRow ir = new ItgRow();
                ItgOperate operate = ir.operate = (btnManuInteg.Tag as ItgBtnTag).operate;
                if (operate == ItgOperate.pkV1)
                {
                    // The auto-baseline image moves the row's operation to the enum member after
                    // pkV1. The local operate still holds pkV1, so the checks below treat it as
                    // pkV1, while the snapshot search compares against the moved ir.operate.
                    if (btnPkBaseline.Image == Common.Images.ChmWin.PkBlAuto) ir.operate++;
                }
                // timeA is the first picked time and timeB the second.
                ir.timeA = lg1.X;
                ir.timeB = lg2.X;
                // pkV1 keeps the times as picked (old valley, new valley) and every other operation has them adjusted.
                if (operate != ItgOperate.pkV1) ir.AdjTime();

                // These are the same formulas as the Sensor branch, but the result goes into the
                // row's value.
                if (operate == ItgOperate.gblDtecDelay) ir.value = Math.Abs(lg1.X - lg2.X);
                else if (operate == ItgOperate.gblPeakWidth || operate == ItgOperate.pkWidth || operate == ItgOperate.pkHalfWidth) ir.value = 60.0f * Math.Abs(lg1.X - lg2.X);
                else if (operate == ItgOperate.gblThreshold || operate == ItgOperate.pkThreshold) ir.value = Math.Abs(lg1.Y - lg2.Y);
                else
                { //手动GRM定量定性和相应系数必须按原来的处理
                    // hasVal stays false when there is no chromatogram or no earlier row with the
                    // same operation.
                    bool hasVal = false;
                    if (CurChrom != null)
                    {
                        // Scanning from the last row backward makes the most recently added row
                        // with this operation supply the value.
                        ItgSnap its = CurChrom.tpProc.itgSnap;
                        for (int i = its.Count - 1; i >= 0; i--)
                            if (its.itgRows[i].operate == ir.operate)
                            {
                                ir.value = its.itgRows[i].value;
                                hasVal = true;
                                break;
                            }
                    }
                    if (!hasVal)
                    {
                        // With no earlier row to copy from, pkArea starts at 5 and the tangent
                        // factors at 2.5.
                        if (operate == ItgOperate.pkArea) ir.value = 5.0f;
                        if (operate == ItgOperate.blTgntAreaF || operate == ItgOperate.blTgntSlopeF) ir.value = 2.5f;
                    }
                }
                // pkGroupAdd takes a string value (group name), so a float left from the branches above is
                // replaced by a text default.
                if (operate == ItgOperate.pkGroupAdd && ir.value is float) ir.value = "abc";
                // The signal unit goes to the dialog with the row. ir is passed by ref, so the
                // dialog can assign a different row object back to it.
                H.SignalUnit unit = CurChrom.signal.sigUnit;
                ItgConfirm(dlgItgConfirm.ShowDialog(this, btnManuInteg.Text, ref ir, unit));
            }
        }
        /// <summary>
        /// Cancel in Sensor mode reopens the confirm dialog instead of leaving. Otherwise all
        /// manual-integration state is cleared and the window redrawn.
        /// </summary>
        void OnDisIntegCancel()
        {
            if (Sensor)
            {
                ItgConfirm(dlgItgConfirm.ShowDialog());
            }
            else
            {
                ResetIntegState();
                WinRefresh();
            }
        }
        /// <summary>
        /// Returns the window to no pending manual operation: Sensor is cleared, the display goes
        /// back to state 0, and the graph's lower panel is enabled again.
        /// </summary>
        void ResetIntegState()
        {
            Sensor = false;
            SetDisState(0);
            // The leave handler is reused to blank the status hint. It does so only when
            // pnlGraph.dis.ManuState is 0.
            tsInteg_MouseLeave(null, null);
            splitGraph.Panel2.Enabled = true;
            // There is nothing to uncheck when no operation was pending, so the null check guards
            // that case.
            if (btnManuInteg != null)
            {
                btnManuInteg.Checked = false;
                btnManuInteg = null;
            }
        }
        //----------------------------------------------------------------
        // 积分操作
        //----------------------------------------------------------------
        //手动按钮点击
        void tsBtnInteg_Click(object sender, EventArgs e)
        {
            // Resetting first unchecks any earlier button before the new one is checked. Clicking
            // with no chromatogram, or while it is processing, leaves the window in the reset
            // state.
            ResetIntegState();
            if (CurChrom == null || CurChrom.IsProcessing) return;
            ToolStripButton tsb = sender as ToolStripButton;
            if (tsb == null) return;
            tsb.Checked = true;
            btnManuInteg = tsb;
            // The status strip shows the button text and its ItgBtnTag hint while the operation
            // waits for points. SetDisState(1) lets the graph take the picks.
            set_tsslbExpress(tsb.Text, (tsb.Tag as ItgBtnTag).express);
            SetDisState(1);
        }
        void tsBtnInteg_MouseEnter(object sender, EventArgs e)
        {
            // Hover hints are shown only while no manual state is active, so a pending operation's
            // hint is not overwritten.
            if (pnlGraph.dis.ManuState != 0) return;
            ToolStripButton tsb = sender as ToolStripButton;
            if (tsb != null) set_tsslbExpress(tsb.Text, (tsb.Tag as ItgBtnTag).express);
            // The sender may be a plain button or a drop-down button. Each cast gives null for the
            // other type, and both expect an ItgBtnTag in Tag.
            ToolStripDropDownButton tsddb = sender as ToolStripDropDownButton;
            if (tsddb != null) set_tsslbExpress(tsddb.Text, (tsddb.Tag as ItgBtnTag).express);
        }
        void tsInteg_MouseLeave(object sender, EventArgs e)
        {
            if (pnlGraph.dis.ManuState == 0) set_tsslbExpress("", "");
        }
        //有平线的修复选项
        void btnPkBaseline_Click(object sender, EventArgs e)
        {
            // The chosen menu item's image becomes the button image. OnDisIntegEnd compares that
            // image with PkBlAuto, so the image carries the selected baseline mode.
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            btnPkBaseline.Image = tsmi.Image;
        }

        #endregion 窗事件

        #region 积分


        //----------------------------------------------------------------
        // 积分列表
        //----------------------------------------------------------------
        void gvInteg_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (CurChrom == null) return;
                // The snapshot is cloned before GvItgRefresh runs, so the rows as they were before
                // the edit survive. The clone, row index and column index travel to gvInteg_End
                // once ProcCurArchive finishes.
                ItgSnap oriItgSnap = CurChrom.tpProc.itgSnap.Clone();
                GvItgRefresh(gvInteg, CurChrom, false, false);
                CurChrom.ProcCurArchive(true, gvInteg_End, new object[] { oriItgSnap, e.RowIndex, e.ColumnIndex });
            }
            catch (Exception ex)
            {
                // Any exception is only shown; no rollback is done here.
                MessageBox.Show(ex.Message);
            }
        }
        void gvInteg_End(Chrom chrom, bool success, params object[] paras)
        {
            // paras must keep the order packed by gvInteg_CellEndEdit: snapshot, then row index,
            // then column index.
            ItgSnap oriItgSnap = paras[0] as ItgSnap;
            int rowi = (int)paras[1];
            int coli = (int)paras[2];
            if (success)
            {
                // rowi indexes both the saved copy and the current snapshot, so the two must keep
                // the same row order.
                ItgRow ori = oriItgSnap.itgRows[rowi];
                ItgRow cur = chrom.tpProc.itgSnap.itgRows[rowi];
                string action = strs.Modify + ori.item(0);
                string clmText = "";
                // Columns 1, 2 and 3 map to TimeA, TimeB and Value. Any other column leaves the
                // column title empty. Newlines in the titles become spaces so the trail text stays
                // on one line.
                switch (coli)
                {
                    case 1:
                        clmText = Common.Strs.Integ.TimeA.Replace('\n', ' ');
                        break;
                    case 2:
                        clmText = Common.Strs.Integ.TimeB.Replace('\n', ' ');
                        break;
                    case 3:
                        clmText = Common.Strs.Integ.Value.Replace('\n', ' ');
                        break;
                }
                action += ". " + clmText;
                action += ": " + ori.item(coli);
                action += "→ " + cur.item(coli);
                // Only the value column gets the signal unit appended; the two time columns do
                // not.
                if (coli == 3) action += cur.vUnit(chrom.signal.sigUnit);
                chrom.Append(User.name, TrailStyle.Integ, action, "");
                WinRefresh();
            }
            else
            {
                // On failure the pre-edit rows are loaded back and the chromatogram is processed
                // again with the general completion handler.
                chrom.tpProc.itgSnap.LoadFrom(oriItgSnap);
                chrom.ProcCurArchive(true, ProcCurArchive_End);
            }
        }

        void gvInteg_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // e.Cancel is true for row indexes 0 and 1, so the user can never delete the first two
            // rows.
            e.Cancel = e.Row.Index < 2;
        }
        void gvInteg_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // The deleted grid row is turned into an integration row by From and logged with the
            // delete prefix through Trail(ItgRow, string).
            Trail(From(e.Row), Common.Strs.ChmGnlWin.atDelete);
        }
        void gvInteg_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // After the Delete key, the grid is refreshed into the chromatogram and, when one
                // is loaded, the chromatogram is processed again.
                GvItgRefresh(gvInteg, CurChrom, false, false);
                if (CurChrom != null) CurChrom.ProcCurArchive(true, ProcCurArchive_End);
            }
        }
        void cmsInteg_Click(object sender, EventArgs e)
        {
            if (sender == miitgDelete)
            {
                gvInteg.VirtualDeleteKey();
            }
            if (sender == miitgReset && CurChrom != null)
            {
                // Reset is applied to the snapshot first. The grid is then rebuilt from it with
                // the first flag true, and the chromatogram is processed again.
                CurChrom.tpProc.itgSnap.Reset();
                GvItgRefresh(gvInteg, CurChrom, true, false);
                CurChrom.ProcCurArchive(true, ProcCurArchive_End);
            }
        }
        #endregion 积分

        #region clarify页面事件

        //----------------------------------------------------------------
        // clarify页面事件
        //----------------------------------------------------------------
        private void miRltClmSet_Click(object sender, EventArgs e)
        {
            // One context menu serves three grids. SourceControl tells which grid opened it, and
            // each grid gets its own default column layout.
            DataGridView gv = cmsRlt.SourceControl as DataGridView;
            if (gv == gvRlt) Common.G.DlgGvClmSet.ShowDialog(Common.Strs.ChmGnlWin.Result, gv, dft_gvRlt);
            if (gv == gvPerform) Common.G.DlgGvClmSet.ShowDialog(Common.Strs.ChmGnlWin.Perform, gv, dft_gvPerform);
            if (gv == gvCombRlt) Common.G.DlgGvClmSet.ShowDialog(Common.Strs.ChmGnlWin.CombRlt, gv, dft_gvCombRlt);
        }

        #region 校准方法,定量计算参数

        //校准方法
        private void tbCalibFile_Click(object sender, EventArgs e)
        {
            if (CurChrom == null) return;
            // The file dialog is created once and kept. It starts in the data folder.
            if (ofdCalib == null)
            {
                ofdCalib = new OpenFileDialog();
                ofdCalib.Filter = H.g.Filter("Clarify " + Common.Strs.CalGnlWin.Title, ".cal");
                ofdCalib.InitialDirectory = Common.G.diData.FullName;
                ofdCalib.Title = Common.Strs.ChmGnlWin.ChooseCaliGnl;
            }
            string oriFile = CurChrom.tpProc.rltSet.calibFile;
            // An existing calibration file moves the start folder to that file's folder. After a
            // choice, the start folder follows the chosen file.
            if (File.Exists(oriFile)) ofdCalib.InitialDirectory = Path.GetDirectoryName(oriFile);
            if (ofdCalib.ShowDialog() == DialogResult.OK)
            {
                CurChrom.tpProc.rltSet.calibFile = ofdCalib.FileName;
                ofdCalib.InitialDirectory = Path.GetDirectoryName(ofdCalib.FileName);
                // Calling with a null sender recalculates without writing the calculation trail
                // lines. The file change is logged on the next line instead.
                cbCalcu_SelectionChangeCommitted(null, null);
                TrailResult(lbCalibFile.Text + ": " + ofdCalib.FileName);
            }
        }
        private void btnClearCalibFile_Click(object sender, EventArgs e)
        {
            // With no chromatogram, only the text box is cleared.
            if (CurChrom == null)
            {
                tbCalibFile.Text = "";
                return;
            }
            CurChrom.tpProc.rltSet.calibFile = "";
            cbCalcu_SelectionChangeCommitted(null, null);
            TrailResult(lbCalibFile.Text + ": (" + Common.Strs.InstruWin.Clear + ")");
        }
        //定量计算
        private void cbCalcu_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (CurChrom == null) return;
            RltSet rs = CurChrom.tpProc.rltSet;
            // The combo indexes are cast straight to the enums, so the item order must match the
            // Calcu and RespStyle values.
            rs.calcu = (Calcu)cbCalcu.SelectedIndex;
            rs.upRespStyle = (RespStyle)cbupRespStyle.SelectedIndex;
            CurChrom.Calculate();
            WinRefresh();
            //审计跟踪,专门为这两个参数做的.
            if (sender == cbCalcu) TrailResult(lbCalcu.Text + ": " + cbCalcu.Text);
            if (sender == cbupRespStyle) TrailResult(gbUnidentPeak.Text + ". " + lbupRespStyle.Text + ": " + cbupRespStyle.Text);
        }

        #endregion 校准方法,定量计算参数

        #region clarify页面参数设定

        private void resultStyle_Click(object sender, EventArgs e)
        {
            if (CurChrom == null) return;
            RltSet rs = CurChrom.tpProc.rltSet;
            rs.rsHideInternal = cbrsHideInternal.Checked;
            // Detected peaks map to 0, identified peaks to 1 and the remaining choice to 2. This
            // setting uses Make rather than Calculate.
            rs.rsShowPeak = rbrsDtecPeak.Checked ? 0 : (rbrsIdentPeak.Checked ? 1 : 2);
            CurChrom.Make();
            WinRefresh();
            // Any sender other than the check box is cast to RadioButton for its text.
            if (sender == cbrsHideInternal) TrailResult(gbRltStyle.Text + ". " + cbrsHideInternal.Text + ": " + cbrsHideInternal.Checked);
            else TrailResult(gbRltStyle.Text + ": " + (sender as RadioButton).Text);
        }
        private void cbUseScaleF_Click(object sender, EventArgs e)
        {
            if (CurChrom == null) return;
            RltSet rs = CurChrom.tpProc.rltSet;
            rs.useScaleF = cbUseScaleF.Checked;
            float tempf;
            // Text that does not parse leaves the previous value in place.
            if (float.TryParse(tbsfScaleF.Text, out tempf)) rs.sfScaleF = tempf;
            if (float.TryParse(tbupFactor.Text, out tempf)) rs.upFactor = tempf;
            CurChrom.Calculate();
            WinRefresh();
            if (sender == cbUseScaleF) TrailResult(cbUseScaleF.Text + ": " + cbUseScaleF.Checked);
        }
        private void tbsfScaleF_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurChrom == null || e.KeyCode != Keys.Return) return;
            // Enter in either box reuses cbUseScaleF_Click with a null sender. Both boxes are
            // parsed and the result recalculated with no check-box trail, and then only the edited
            // box is logged.
            cbUseScaleF_Click(null, null);
            RltSet rs = CurChrom.tpProc.rltSet;
            if (sender == tbsfScaleF) TrailResult(cbUseScaleF.Text + ". " + lbsfScaleF.Text + ": " + rs.sfScaleF);
            if (sender == tbupFactor) TrailResult(gbUnidentPeak.Text + ". " + lbupFactor.Text + ": " + rs.upFactor + label7.Text);
        }
        private void tbsfUnit_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurChrom == null || e.KeyCode != Keys.Return) return;
            // The unit text is stored and shown without recalculation.
            CurChrom.tpProc.rltSet.sfUnit = tbsfUnit.Text;
            WinRefresh();
            TrailResult(cbUseScaleF.Text + ". " + lbsfUnit.Text + ": " + tbsfUnit.Text);
        }

        private void gvResult_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dv = sender as DataGridView;
            // e is null on direct calls. A click on a header row (RowIndex below 0) is ignored.
            if (CurChrom == null || dv.RowCount == 0 || (e != null && e.RowIndex < 0)) return;
            DataGridViewRow svirow;
            // Copies the grid selection into the model. A selected group row selects every linked
            // peak, but an unselected group row leaves its peaks as they are. Every other row's
            // Tag is taken as a Peak.
            for (int i = 0; i < dv.RowCount; i++)
            {
                svirow = dv.Rows[i];
                if (svirow.Tag is Group)
                {
                    if (!svirow.Selected) continue;
                    Group grp = svirow.Tag as Group;
                    for (int j = 0; j < grp.pkLinks.Length; j++) grp.pkLinks[j].selected = svirow.Selected;
                }
                else (svirow.Tag as Peak).selected = svirow.Selected;
            }
            // The graph is redrawn only while the graph tab is the active page.
            if (TpChmWin == tpGraph) pnlGraph.Invalidate();
        }

        private void tbpfmClm_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurChrom == null || e.KeyCode != Keys.Return) return;
            RltSet rs = CurChrom.tpProc.rltSet;
            float tempf;
            // Unparsable text keeps the old column value. Performance then recomputes from both
            // values.
            if (float.TryParse(tbpfmClmUT.Text, out tempf)) rs.clmUT = tempf;
            if (float.TryParse(tbpfmClmLength.Text, out tempf)) rs.clmLength = tempf;
            CurChrom.Performance();
            WinRefresh();
            if (sender == tbpfmClmUT) TrailResult(tpPerform.Text + ". " + lbpfmClmUT.Text + ": " + rs.clmUT);
            if (sender == tbpfmClmLength) TrailResult(tpPerform.Text + ". " + lbpfmClmLength.Text + ": " + rs.clmLength);
        }

        /// <summary>
        /// Any mouse-up in the rights grid rebuilds the read and write lists.
        /// </summary>
        private void gvUserRight_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e) { CurChrom_SetUserRight(); }
        private void btnSetUserRight_Click(object sender, EventArgs e)
        {
            if (CurChrom == null) return;
            CurChrom_SetUserRight();
            // The button also marks the rights as frozen.
            CurChrom.info.frozenUserRight = true;
            WinRefresh();
        }
        void CurChrom_SetUserRight()
        {
            if (CurChrom == null) return;
            // EndEdit commits a pending check-box edit, so the cell values read below are current.
            gvUserRight.EndEdit();
            ChmInfo info = CurChrom.info;
            string[] readUsers = new string[0];
            string[] writeUsers = new string[0];
            DataGridViewRow row;
            string userName;
            bool read, write;
            for (int i = 0; i < gvUserRight.RowCount; i++)
            {
                row = gvUserRight.Rows[i];
                // Row 0 stands for all users as "*". Other rows take the name from the user
                // column. If row 0 is read+write and row 1 read-only, readUsers holds "*" and the
                // row-1 name, and writeUsers holds only "*".
                userName = i == 0 ? "*" : row.Cells[clmurUser.Index].Value.ToString();
                read = (bool)row.Cells[clmurRead.Index].Value;
                write = (bool)row.Cells[clmurWrite.Index].Value;
                if (read) H.g.Append<string>(ref readUsers, userName);
                if (write) H.g.Append<string>(ref writeUsers, userName);
            }
            info.canReadUsers = readUsers;
            info.canWriteUsers = writeUsers;
        }
        void gvAudit_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only when exactly one audit row is selected and its entry carries saved
            // processing.
            if (gvAudit.SelectedRows.Count != 1) return;
            AuditTrail atrail = gvAudit.SelectedRows[0].Tag as AuditTrail;
            if (atrail == null || atrail.proc == null) return;
            // The saved processing is loaded into the chromatogram. The chosen row is marked with
            // "√", all others are blanked, and then the chromatogram is processed again.
            CurChrom.tpProc.LoadFrom(atrail.proc);
            for (int i = 0; i < gvAudit.RowCount; i++)
            {
                DataGridViewRow dgvr = gvAudit.Rows[i];
                AuditTrail at = dgvr.Tag as AuditTrail;
                dgvr.Cells[clmadtX.Index].Value = at == atrail ? "√" : "";
            }
            CurChrom.ProcCurArchive(true, ProcCurArchive_End);
        }

        #endregion clarify页面参数设定

        #region 对tab页中各数据资料控件或提示控件的处理

        //----------------------------------------------------------------
        // 对tab页中各数据资料控件或提示控件的处理
        //----------------------------------------------------------------
        void Trail(TrailStyle style, string action) { Trail(style, action, ""); }
        void Trail(TrailStyle style, string action, string note)
        {
            // Entries are skipped when no chromatogram is loaded and are stamped with the current
            // user name.
            if (curChrom == null) return;
            curChrom.Append(User.name, style, action, note);
        }
        private void Trail(ItgRow itgRow, string operate)
        {
            // The action text is the operation prefix followed by the row text, written in the
            // current signal unit.
            string action = operate + itgRow.ToStr(CurChrom.signal.sigUnit);
            Trail(TrailStyle.Integ, action);
        }
        private void TrailResult(string action)
        {
            Trail(TrailStyle.Result, action);
        }

        //----------------------------------------------------------------
        // clarify-paras
        //----------------------------------------------------------------
        private void tpParas_ClientSizeChanged(object sender, EventArgs e)
        {
            TabPage tp = sender as TabPage;
            PictureBox pb = tp.Controls[0] as PictureBox;
            // Keeps the picture box 30 px narrower than its tab. The tab's first control must be a
            // PictureBox.
            pb.Width = tp.Width - 30;
        }
        /// <summary>
        /// Draws twice at a fixed width of 800. The first pass on the window's graphics only
        /// measures the height, the bitmap is created that tall, and the second pass paints into
        /// it.
        /// </summary>
        private Bitmap ic_paras(InsConfig insConfig)
        {
            int width = 800;
            Graphics g = Graphics.FromHwnd(Handle);
            Bitmap bmp = new Bitmap(width, ic_data_draw(insConfig, g, width));
            g = Graphics.FromImage(bmp);
            ic_data_draw(insConfig, g, width);
            return bmp;
        }
        private int ic_data_draw(InsConfig insConfig, Graphics g, int width)
        {
            Report.RptStyle rptStyle = Common.G.rptStyle;

            // A null configuration yields a 100 px white area with a "null" message.
            if (insConfig == null)
            {
                int height = 100;
                g.FillRectangle(Brushes.White, 0, 0, width, height);
                string nocheck = "*** " + Common.Strs.ChmGnlWin.Null + " ***";
                g.DrawString(nocheck, rptStyle.itemFont, Brushes.DarkRed, 10, 10);
                return height;
            }

            H.CtrlData[] datas = insConfig.datas;
            for (int i = 0; i < datas.Length; i++) datas[i].I = 0;
            // The background is filled to a fixed 2000 px, and the same 2000 is passed to Print.
            g.FillRectangle(Brushes.White, 0, 0, width, 2000);
            // Print advances y through ref, so y ends as the total printed height.
            float y = 0.0f;
            for (int i = 0; i < datas.Length; i++)
                datas[i].Print(g, false, 2000, rptStyle.itemFont, rptStyle.valueFont, Color.Black, Color.Black, ref y);
            // For each item implementing IInsConfigAuxDis, styles 1 to Aux_MaxNum are drawn as 400
            // by 200 diagrams, each 5 px below y. Each diagram adds 210 to y, so an Aux_MaxNum of
            // 2 adds 420.
            for (int i = 0; i < datas.Length; i++) if (datas[i] is H.IInsConfigAuxDis)
                {
                    ic_dis.opt = User.Opt.Clone();
                    H.IInsConfigAuxDis s = ic_dis.InsConfigAuxDis = datas[i] as H.IInsConfigAuxDis;
                    for (int ii = 1; ii <= s.Aux_MaxNum; ii++)
                    {
                        ic_dis.InsConfigAuxStyle = ii;
                        ic_dis.dskRC = new Rectangle(10, (int)y + 5, 400, 200);
                        ic_dis.Draw(g);
                        y += ic_dis.dskRC.Height + 10;
                    }
                }
            // Adds a 40 px bottom margin, so a y of 350 returns 390.
            return (int)y + 40;
        }

        #endregion 对tab页中各数据资料控件或提示控件的处理

        #region 对[graph]进行响应的浮窗设定

        //----------------------------------------------------------------
        // 对[graph]进行响应的浮窗设定
        //----------------------------------------------------------------
        void splitGraph_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The graph is repainted after the splitter moves.
            pnlGraph.Invalidate();
        }

        #endregion 对[graph]进行响应的浮窗设定

        #region 对peakAmount的处理

        //----------------------------------------------------------------
        // 对peakAmount的处理
        //----------------------------------------------------------------
        private void gvRlt_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (CurChrom == null) return;
            int si = e.RowIndex;
            string name = gvRlt.Columns[e.ColumnIndex].Name;
            // The peak comes from the grid's current row, not from e.RowIndex.
            Peak peak = gvRlt.CurrentRow.Tag as Peak;
            if (name == "CmpdName")
            {
                object num = gvRlt.Rows[si].HeaderCell.Value;
                // e.Cancel is assigned and tested in one step. A compound name cannot be edited on
                // a row with an empty header number or on a group row.
                if (e.Cancel = string.IsNullOrEmpty(num.ToString())) return;
                if (e.Cancel = peak.IsGroup) return;
            }
            if (name == "Amount")
            {
                // Amount can only be edited on internal standard peaks, and not when calcu is
                // Estd.
                if (e.Cancel = this.CurChrom.tpProc.rltSet.calcu == Calcu.Estd) return;
                if (e.Cancel = !peak.Istd) return;
            }
        }
        private void gvRlt_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (CurChrom == null) return;
            Peak peak = gvRlt.CurrentRow.Tag as Peak;
            object value = gvRlt.CurrentCell.Value;
            string log = null;
            switch (gvRlt.Columns[e.ColumnIndex].Name)
            {
                case "CmpdName":
                    // A peak with no compound compares against a placeholder name, so almost any
                    // typed name goes on to ChgManuName.
                    var oriName = peak.compound == null ? "|%&*@#" : peak.compound.info.name;
                    string curName = (string)value;
                    if (curName == oriName) break;
                    // ChgManuName returns -1, 0 or 1, logged as Clear, Modify or Add. The
                    // retention time is written with two decimals, so 3.456 shows as "3.46".
                    int ci = CurChrom.tpProc.rltSet.ChgManuName(peak.pkRT, curName);
                    peak.name = curName;
                    string log_ci = "<";
                    switch (ci)
                    {
                        case -1:
                            log_ci += Common.Strs.ChmGnlWin.Clear;
                            break;
                        case 0:
                            log_ci += Common.Strs.ChmGnlWin.Modify;
                            break;
                        case 1:
                            log_ci += Common.Strs.ChmGnlWin.Add;
                            break;
                    }
                    log = Common.Strs.ChmGnlWin.ManuCmpdName + log_ci + ">" +
                        peak.pkRT.ToString("0.00") + "{" +
                        curName + "}";
                    break;
                case "Amount":
                    float curIstd = 0.0f;
                    // A non-float cell value, such as a cleared cell, is passed on as NaN.
                    if (value is float) curIstd = (float)value;
                    else
                    {
                        curIstd = float.NaN;
                    }
                    int ai = CurChrom.tpProc.rltSet.ChgManuAmount(peak.pkRT, curIstd);
                    string log_ai = "<";
                    switch (ai)
                    {
                        case -1:
                            log_ai += Common.Strs.ChmGnlWin.Clear;
                            break;
                        case 0:
                            log_ai += Common.Strs.ChmGnlWin.Modify;
                            break;
                        case 1:
                            log_ai += Common.Strs.ChmGnlWin.Add;
                            break;
                    }
                    log = Common.Strs.ChmGnlWin.ManuIstdAmount + log_ai + ">" +
                        peak.name + (ai >= 0 ? "{" + curIstd.ToString() + "}" : "");
                    break;
            }
            if (!string.IsNullOrEmpty(log)) TrailResult(log);
            // The grid's Tag records the edited cell as "row:column", for example "2:5".
            gvRlt.Tag = e.RowIndex.ToString() + ":" + e.ColumnIndex.ToString();
            // Recalculation and refresh run after either column, even when nothing was logged.
            CurChrom.Calculate();
            WinRefresh();
        }

        void gvRlt_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (CurChrom == null) return;
            // The dialog is created once. Only the CusCalcu1 and CusCalcu2 headers respond.
            if (dlgCusCalcu == null) dlgCusCalcu = new CusCalcuDlg();
            CusCalcu zw = null;
            DataGridViewColumn clm = gvRlt.Columns[e.ColumnIndex];
            switch (clm.Name)
            {
                case "CusCalcu1":
                    zw = CurChrom.tpProc.rltSet.cusCalcu1;
                    break;
                case "CusCalcu2":
                    zw = CurChrom.tpProc.rltSet.cusCalcu2;
                    break;
            }
            if (zw != null)
            {
                string[] cmpds = new string[0];
                for (int i = 0; i < CurChrom.pkGrp.Length; i++)
                {
                    Peak pk = CurChrom.pkGrp[i];
                    // The compound list skips solvent peaks, group peaks and unnamed peaks.
                    if (pk.solvent || pk.IsGroup || pk.name == "") continue;
                    H.g.Append<string>(ref cmpds, pk.name);
                }
                string oriName = zw.name, oriFormula = zw.formula;
                // The dialog edits name and formula in place through ref. A trail entry is written
                // only on OK with a changed name or formula.
                if (dlgCusCalcu.ShowDialog(cmpds, ref zw.name, ref zw.formula) == DialogResult.OK &&
                    (zw.name != oriName || zw.formula != oriFormula)) Trail(TrailStyle.Result, zw.ToString(), Common.Strs.Result.CusCalcu);
                // The header text and recalculation run after the dialog, whatever its result.
                clm.HeaderText = zw.name;
                CurChrom.Calculate();
                WinRefresh();
            }
        }

        #endregion 对peakAmount的处理

        #region 对[summary]组合视图列的处理

        void SetCombineColumns(bool cmpd_para, string[] cmpds, string[] paras)
        {
            DataGridView dgv = gvSummary;
            // Cutting back to oriColumnCount removes the columns added by earlier calls before new
            // ones are made.
            dgv.ColumnCount = oriColumnCount;

            if (cmpd_para)
            {
                // Compound-first order names each column compound+splt+parameter and uses the
                // parameter's header. Two compounds and three parameters give six columns. Each
                // parameter must name one of the original columns, which supplies the width and
                // style.
                for (int i = 0; i < cmpds.Length; i++)
                    for (int j = 0; j < paras.Length; j++)
                    {
                        string name = paras[j];
                        DataGridViewColumn clm = dgv.Columns[name];
                        int clmi = dgv.Columns.Add(cmpds[i] + Common.G.splt + name, clm.HeaderText);
                        DataGridViewColumn newColumn = dgv.Columns[clmi];
                        newColumn.Width = clm.Width;
                        newColumn.DefaultCellStyle = clm.DefaultCellStyle;
                    }
                // dgv.Tag must hold a GvCombineColumnInfo. This order reserves 35% of the header
                // height and keeps the normal header.
                H.GvCombineColumnInfo gvcci = dgv.Tag as H.GvCombineColumnInfo;
                gvcci.combH = Convert.ToInt32(dgv.ColumnHeadersHeight * 0.35f);
                gvcci.useHideHeader = false;
            }
            else
            {
                // Parameter-first order names columns parameter+splt+compound, with the compound
                // as header text, and reserves 62% of the header height with the hidden header.
                for (int j = 0; j < paras.Length; j++)
                    for (int i = 0; i < cmpds.Length; i++)
                    {
                        string name = paras[j];
                        int colIndex = dgv.Columns.Add(name + Common.G.splt + cmpds[i], cmpds[i]);
                        DataGridViewColumn newColumn = dgv.Columns[colIndex];
                        DataGridViewColumn clm = dgv.Columns[name];
                        newColumn.Width = clm.Width;
                        newColumn.DefaultCellStyle = clm.DefaultCellStyle;
                    }
                H.GvCombineColumnInfo gvcci = dgv.Tag as H.GvCombineColumnInfo;
                gvcci.combH = Convert.ToInt32(dgv.ColumnHeadersHeight * 0.62f);
                gvcci.useHideHeader = true;
            }
        }
        void gvSummary_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // The headers of every added column are invalidated, so combined headers are redrawn
            // after any width change.
            for (int i = oriColumnCount; i < dgv.ColumnCount; i++)
                dgv.InvalidateCell(dgv.Columns[i].HeaderCell);
        }

        #endregion 对[summary]组合视图列的处理

        #region 对[summary]结果视图设定与样品表格响应

        void miSummary_Click(object sender, EventArgs e)
        {
            if (sender == miSmyClmSetCom)
            {
                Common.G.DlgGvClmSet.SmyComDialog(Common.Strs.ChmGnlWin.SmyClmSetCom, gvSummary, dft_gvSmyCom);
            }
            if (sender == miSmyClmSetPara)
            {
                // The parameter dialog edits smyParas by ref. On OK the columns are rebuilt in the
                // current order.
                if (Common.G.DlgGvClmSet.SmyParaDialog(Common.Strs.ChmGnlWin.SmyClmSetPara, gvSummary,
                    ref smyParas, dftSmyParas) == DialogResult.OK)
                    SetCombineColumns(miSoCmpdPara.Checked, smyCmpds, smyParas);
            }
            if (sender == miSoIdentPeak || sender == miSoCalibPeak)
            {
                // Each of the two menu pairs works as a radio pair: both items are unchecked and
                // then the clicked one is checked.
                miSoIdentPeak.Checked = miSoCalibPeak.Checked = false;
                (sender as ToolStripMenuItem).Checked = true;
            }
            if (sender == miSoCmpdPara || sender == miSoParaCmpd)
            {
                miSoCmpdPara.Checked = miSoParaCmpd.Checked = false;
                (sender as ToolStripMenuItem).Checked = true;
                // A change of order rebuilds the combined columns.
                SetCombineColumns(sender == miSoCmpdPara, smyCmpds, smyParas);
            }
            WinRefresh();
        }
        void gvSstCmpd_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int chmi = e.RowIndex;
            // The first 6 rows hold info, so row 6 opens chromatogram 0.
            if (chmi < 6) return;//前6行是info不能双击
            dis_OnMsChooseChm(chmi - 6);
        }
        #endregion 对[summary]结果视图设定
        #endregion clarify页面事件
    }
}
