/*
 * Sets up the offline chromatogram processing window: it fills menu, toolbar, tab, label and grid
 * header texts and images, and hooks the graph panel's selection, label and manual-integration
 * events to the form's handlers. Each integration toolbar button gets an ItgBtnTag that pairs an
 * integration operation with its explanation text, and the three integration toolstrips are then
 * handed to tsIntegProc. The result, performance, summary and SST grids are initialized through
 * GvChmGnl.InitGv, and their default column sets are captured with G.DftColumns. Order matters:
 * InitializeComponent must run before any control is touched, smyParas is filled before the
 * summary layout handler is called, and the tab selection handler runs near the end so the form
 * opens in the state of the selected tab.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using BELRARIA.Common;
using BELRARIA.Data;
using BELRARIA.Display;
using BELRARIA.Report;
using HardCtrl;
using sharpPDF;
using log4net;
using System.Collections;

namespace BELRARIA.ChromProc
{
    public partial class ChmGnlWin : Form
    {
        #region 控件定义
        /// <summary>
        /// Container for designer-created components; it starts as null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 用到的变量
        /// <summary>
        /// One watcher per form; the constructor subscribes only to its Created, Deleted and
        /// Renamed events.
        /// </summary>
        private FileSystemWatcher watcher = new FileSystemWatcher();
        /// <summary>
        /// Field initializers run before the constructor body, so G.diData must already be set when
        /// this form is created, or this line throws.
        /// </summary>
        private string ini_directory = G.diData.FullName;

        /// <summary>
        /// 临时文件列表（未保存的临时文件）
        /// </summary>
        private System.Collections.ArrayList alFiles = new System.Collections.ArrayList();

        /// <summary>
        /// A single confirmation dialog is created with the form and reused for every integration
        /// confirmation.
        /// </summary>
        ItgConfirmDlg dlgItgConfirm = new ItgConfirmDlg(); // 积分确认框

        /// <summary>
        /// 定量结果表格的缺省列（常规定量结果）
        /// </summary>
        string[] smyCmpds = new string[] { "aa", "bb", "cc" };
        /// <summary>
        /// Default parameter columns for the summary grid; the constructor clones this array into
        /// smyParas, so later changes to smyParas leave these defaults intact.
        /// </summary>
        string[] dftSmyParas = new string[] { "RetainTime", "Area", "Amount" };

        /// <summary>
        /// 离线处理视图（谱图、积分、含量分析等）
        /// </summary>
        FrameDis ic_dis = new FrameDis();
        /// <summary>
        /// SST instance owned by this form, one per window.
        /// </summary>
        SST sst = new SST();

        /// <summary>
        /// 屏幕阻止：有些情况下，系统只能运行一次
        /// </summary>
        private bool shield = false;

        /// <summary>
        /// StringFormat的应用
        /// </summary>
        StringFormat sf0 = new StringFormat();
        /// <summary>
        /// Both formats are centred vertically; the constructor centres sf0 horizontally and then
        /// overrides sf1 to right alignment (Far).
        /// </summary>
        StringFormat sf1 = new StringFormat();


        SignalDis dis_cr = new SignalDis();
        /// <summary>
        /// Untyped list created empty with the form.
        /// </summary>
        private System.Collections.ArrayList chms = new ArrayList();
        #endregion

        #region ChmGnlWin()
        /// <summary>
        /// Builds the complete UI state of the window; it must run on the UI thread, since it
        /// creates and configures WinForms controls.
        /// </summary>
        public ChmGnlWin()
        {
            // Must come first: every control used below is created here, and referencing one
            // earlier would throw a NullReferenceException.
            InitializeComponent();

            G.Form_Apply0(this, true);

            // 窗口标题
            this.Icon = BELRARIA.Common.Images.RetIcon(BELRARIA.Common.Images.ChmWin.Icon);
            // Window caption and icon come from the shared string and image tables, so the
            // language follows Strs.
            this.Text = Strs.ChmGnlWin.Title;



            #region ==　分隔
            // Chained assignments give a menu item, its toolbar button and, where listed, the
            // context menu item the same caption, so all of them change together.
            this.miFile.Text = Strs.Common.File;
            this.miFiFileBrowser.Text = this.btnFiFileBrowser.Text = Strs.ChmGnlWin.FileBrowser;
            this.miFiOverlayMode.Text = this.btnFiOverlayMode.Text = Strs.ChmGnlWin.OverlayMode;
            this.miFiOpen.Text = this.btnFiOpen.Text = this.miStOpen.Text = Strs.Common.Open;
            this.miFiClose.Text = this.btnFiClose.Text = Strs.ChmGnlWin.Close;
            this.miFiCloseAll.Text = Strs.ChmGnlWin.CloseAll;
            // The save caption is the common Save text followed by a fixed suffix naming the file
            // type.
            this.miFiSave.Text = this.btnFiSave.Text = Strs.Common.Save + " (Clarify ).cdf";
            this.miFiSaveas.Text = this.miStSaveas.Text = Strs.Common.Saveas;
            this.miFiExport.Text = Strs.ChmGnlWin.Export;
            this.miFiCDF.Text = Strs.General.Gnl + "(*.CDF)";
            this.miFiSingalText.Text = Strs.ChmGnlWin.SingalText;
            this.miFiFinger.Text = Strs.ChmGnlWin.Finger;
            this.miFiAutoProc.Text = Strs.ChmGnlWin.ChromProc;
            this.miFiGraph.Text = Strs.ChmGnlWin.fiGraph;
            this.miFiApplyCP.Text = Strs.General.Apply + Strs.ChmGnlWin.CpFile;
            this.miFiExit.Text = Strs.Common.Exit;
            this.miStSave.Text = Strs.Common.Save;
            this.miView.Text = Strs.Common.View;
            this.miVwTopMost.Text = Strs.Common.TopMost;
            this.miVwDisOption.Text = Strs.OptionDlg.Title;
            this.miHelp.Text = this.miHpHelp.Text = Strs.Common.Help;
            // Images are shared the same way as captions: one assignment sets both the menu item
            // and the toolbar button.
            this.miFiFileBrowser.Image = this.btnFiFileBrowser.Image = BELRARIA.Common.Images.Common.FileBrowser;
            this.miFiOverlayMode.Image = this.btnFiOverlayMode.Image = BELRARIA.Common.Images.ChmWin.OverlayMode;
            this.miFiOpen.Image = this.btnFiOpen.Image = this.miStOpen.Image = BELRARIA.Common.Images.Common.OpenTo;
            this.miFiSave.Image = this.btnFiSave.Image = this.miStSave.Image = BELRARIA.Common.Images.Common.Save;
            this.miFiSaveas.Image = this.miStSaveas.Image = BELRARIA.Common.Images.Common.SaveAs;
            this.miFiClose.Image = this.btnFiClose.Image = this.miitgDelete.Image = BELRARIA.Common.Images.Common.Delete;
            this.btnFiPreview.Image = BELRARIA.Common.Images.Common.Preview;
            this.btnFiPrint.Image = BELRARIA.Common.Images.Common.Print;
            this.btnPrevious.Image = BELRARIA.Common.Images.ChmWin.Previous;
            this.btnNext.Image = BELRARIA.Common.Images.ChmWin.Next;
            this.btnVwDisOption.Image = BELRARIA.Common.Images.General.Sets;

            this.tpGraph.Text = Strs.ChmGnlWin.Graph;
            this.tpCombRlt.Text = Strs.ChmGnlWin.CombRlt + Strs.ChmGnlWin.PeakRlt;
            this.tpSummary.Text = Strs.ChmGnlWin.Summary;
            this.tpSST.Text = Strs.ChmGnlWin.SST;


            // fbChrom raises OnInitialize, which is routed to this form's handler.
            this.fbChrom.OnInitialize += new HardCtrl.General_Proc(fbChrom_OnInitialize);



            // 
            // gvAudit
            // 
            this.gvAudit.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            // Wrapping combined with DisplayedCellsExceptHeaders auto-sizing lets long audit
            // entries grow in height, but only rows on screen are measured.
            this.gvAudit.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.clmFiName.HeaderText = Strs.MyText.File;

            // 头信息
            this.lbFiSampleTime.Text = Strs.ChmGnlWin.SampleTime;




            // 谱图
            this.tpSpectrum.Text = Strs.ChmGnlWin.Spectrum;




            // 显示范围
            this.lbTimeFrom.Text = Strs.InstruWin.TimeFrom;
            this.lbTimeTo.Text = Strs.InstruWin.TimeTo;
            this.lbSignalFrom.Text = Strs.InstruWin.SignalFrom;
            this.lbSignalTo.Text = Strs.InstruWin.SignalTo;
            // AuxStyle is set to None before lbAuxStyleText runs, so that label shows the None
            // state.
            this.AuxStyle = SysVI.AuxStyle.None;
            this.lbAuxStyleText();
            // The range text boxes start from the graph's current display chain, so they show the
            // range the panel already uses.
            DisChain dc = this.pnlGraph.dis.disChain;
            this.tbTimeFrom.Text = dc.xFrom;
            this.tbTimeTo.Text = dc.xTo;
            this.tbSignalFrom.Text = dc.yFrom;
            this.tbSignalTo.Text = dc.yTo;

            // Grid width is the computed total column width plus 20 pixels of padding.
            this.gvInteg.Width = ReportEx.DisColumnWidth(this.gvInteg) + 20;
            this.clmitgOperate.HeaderText = Strs.Integ.Operate;
            this.clmitgTimeA.HeaderText = Strs.Integ.TimeA;
            this.clmitgTimeB.HeaderText = Strs.Integ.TimeB;
            this.clmitgValue.HeaderText = Strs.Integ.Value;
            // Typing these columns as float makes edited cells parse as numbers; input that is not
            // numeric fails parsing and raises the grid's DataError.
            this.clmitgTimeA.ValueType = this.clmitgTimeB.ValueType = this.clmitgValue.ValueType = typeof(float);

            this.btnPrevious.Text = Strs.ChmGnlWin.Previous;
            this.btnNext.Text = Strs.ChmGnlWin.Next;
            this.btnVwDisOption.Text = Strs.OptionDlg.Title;

            // 图谱框的事件处理
            this.pnlGraph.dis.OnMsChooseChm += new MsChooseChm(dis_OnMsChooseChm);
            this.pnlGraph.dis.OnMsChoosePeak += new MsChoosePeak(dis_OnMsChoosePeak);
            this.pnlGraph.dis.OnGraphLabelEnd += new GraphLabelEnd(dis_OnGraphLabelEnd);

            //### 积分单元初始化

            // 全局
            this.btnGblDtecDelay.Tag = new ItgBtnTag(SysVI.ItgOperate.gblDtecDelay, Strs.Integ.expGblDtecDelay);
            this.btnPkDtecNeg.Tag = new ItgBtnTag(SysVI.ItgOperate.pkDtecNeg, Strs.Integ.expPkDtecNeg);
            this.btnGblPeakWidth.Tag = new ItgBtnTag(SysVI.ItgOperate.gblPeakWidth, Strs.Integ.expGblPeakWidth);
            this.btnGblThreshold.Tag = new ItgBtnTag(SysVI.ItgOperate.gblThreshold, Strs.Integ.expGblThreshold);
            this.btnPkWidth.Tag = new ItgBtnTag(SysVI.ItgOperate.pkWidth, Strs.Integ.expPkWidth);
            this.btnPkThreshold.Tag = new ItgBtnTag(SysVI.ItgOperate.pkThreshold, Strs.Integ.expPkThreshold);
            this.btnBlTgntAreaF.Tag = new ItgBtnTag(SysVI.ItgOperate.blTgntAreaF, Strs.Integ.expBlTgntAreaF);
            this.btnBlTgntSlopeF.Tag = new ItgBtnTag(SysVI.ItgOperate.blTgntSlopeF, Strs.Integ.expBlTgntSlopeF);

            // 峰类操作
            this.btnPkAddPositive.Tag = new ItgBtnTag(SysVI.ItgOperate.pkAddPositive, Strs.Integ.expPkAddPositive);
            this.btnPkAddNegtive.Tag = new ItgBtnTag(SysVI.ItgOperate.pkAddNegtive, Strs.Integ.expPkAddNegtive);
            this.btnPkSeperate.Tag = new ItgBtnTag(SysVI.ItgOperate.pkSeperate, Strs.Integ.expPkSeperate);
            // This button and btnBlValley below both carry the blValley operation, with different
            // explanation texts.
            this.btnPkBaseline.Tag = new ItgBtnTag(SysVI.ItgOperate.blValley, Strs.Integ.expPkBaseline);
            this.btnPkCut.Tag = new ItgBtnTag(SysVI.ItgOperate.pkCut, Strs.Integ.expPkCut);
            this.btnPkHalfWidth.Tag = new ItgBtnTag(SysVI.ItgOperate.pkHalfWidth, Strs.Integ.expPkHalfWidth);
            this.btnPkArea.Tag = new ItgBtnTag(SysVI.ItgOperate.pkArea, Strs.Integ.expPkArea);
            this.btnPkVale.Tag = new ItgBtnTag(SysVI.ItgOperate.pkV1, Strs.Integ.expPkV1);
            this.btnPkSolventPeak.Tag = new ItgBtnTag(SysVI.ItgOperate.pkSolventPeak, Strs.Integ.expPkSolventPeak);
            this.btnPkFlowMarker.Tag = new ItgBtnTag(SysVI.ItgOperate.pkFlowMarker, Strs.Integ.expPkFlowMarker);
            this.btnPkGroupAdd.Tag = new ItgBtnTag(SysVI.ItgOperate.pkGroupAdd, Strs.Integ.expPkGroupAdd);

            // 基线操作
            this.btnBlValley.Tag = new ItgBtnTag(SysVI.ItgOperate.blValley, Strs.Integ.expBlValley);
            this.btnBlTogether.Tag = new ItgBtnTag(SysVI.ItgOperate.blTogether, Strs.Integ.expBlTogether);
            this.btnBlForwHorz.Tag = new ItgBtnTag(SysVI.ItgOperate.blForwHorz, Strs.Integ.expBlForwHorz);
            this.btnBlBackHorz.Tag = new ItgBtnTag(SysVI.ItgOperate.blBackHorz, Strs.Integ.expBlBackHorz);
            this.btnBlFrontTgnt.Tag = new ItgBtnTag(SysVI.ItgOperate.blFrontTgnt, Strs.Integ.expBlFrontTgnt);
            this.btnBlTailTgnt.Tag = new ItgBtnTag(SysVI.ItgOperate.blTailTgnt, Strs.Integ.expBlTailTgnt);

            // 其它
            this.btnEvlNoise.Tag = new ItgBtnTag(SysVI.ItgOperate.evlNoise, Strs.Integ.expEvlNoise);
            this.btnEvlDrift.Tag = new ItgBtnTag(SysVI.ItgOperate.evlDrift, Strs.Integ.expEvlDrift);




            // The peak-baseline button has its own caption, and its two menu entries represent
            // automatic and unchanged baseline.
            this.btnPkBaseline.Text = Strs.ChmGnlWin.pkBaseline;
            this.miblAuto.Text = Strs.ChmGnlWin.blAuto;
            this.miblNochg.Text = Strs.ChmGnlWin.blNochg;
            this.miitgDelete.Text = Strs.Common.Delete;
            this.miitgReset.Text = Strs.General.Reset;
            this.miwpLabel.Text = Strs.ChmGnlWin.wpLabel;
            this.miCreateLabel.Text = Strs.ChmGnlWin.CreateLabel;
            this.miRemoveLabel.Text = Strs.ChmGnlWin.RemoveLabel;
            this.miClText.Text = this.miRlText.Text = Strs.ChmGnlWin.Text;
            this.miClLine.Text = this.miRlLine.Text = Strs.ChmGnlWin.Line;
            this.miRlTextAll.Text = this.miRlLineAll.Text = Strs.ChmGnlWin.All;
            this.miRlCurChrom.Text = Strs.ChmGnlWin.CurChrom;
            this.miRlAllChrom.Text = Strs.ChmGnlWin.AllChrom;

            // 积分单元工具条的图像
            this.btnGblPeakWidth.Image = BELRARIA.Common.Images.ChmWin.GblPeakWidth;
            this.btnGblThreshold.Image = BELRARIA.Common.Images.ChmWin.GblThreshold;
            this.btnGblDtecDelay.Image = BELRARIA.Common.Images.ChmWin.GblDtcDelay;
            this.btnPkWidth.Image = BELRARIA.Common.Images.ChmWin.PkWidth;
            this.btnPkThreshold.Image = BELRARIA.Common.Images.ChmWin.PkThreshold;
            this.btnPkDtecNeg.Image = BELRARIA.Common.Images.ChmWin.PkDtecNeg;
            this.btnPkBaseline.Image = BELRARIA.Common.Images.ChmWin.PkBlAuto;
            this.miblAuto.Image = BELRARIA.Common.Images.ChmWin.PkBlAuto;
            this.miblNochg.Image = BELRARIA.Common.Images.ChmWin.PkBlManu;
            this.btnPkAddPositive.Image = BELRARIA.Common.Images.ChmWin.PkAddPositive;
            this.btnPkAddNegtive.Image = BELRARIA.Common.Images.ChmWin.PkAddNegtive;
            this.btnPkSeperate.Image = BELRARIA.Common.Images.ChmWin.PkSeperate;
            this.btnPkCut.Image = BELRARIA.Common.Images.ChmWin.PkCut;
            this.btnPkHalfWidth.Image = BELRARIA.Common.Images.ChmWin.PkHalfWidth;
            this.btnPkArea.Image = BELRARIA.Common.Images.ChmWin.PkArea;
            this.btnPkVale.Image = BELRARIA.Common.Images.ChmWin.PkVale;
            this.btnPkSolventPeak.Image = BELRARIA.Common.Images.ChmWin.PkSolventPeak;
            this.btnPkFlowMarker.Image = BELRARIA.Common.Images.ChmWin.PkFlowMarker;
            this.btnPkGroupAdd.Image = BELRARIA.Common.Images.ChmWin.PkGroupAdd;

            this.btnBlTgntAreaF.Image = BELRARIA.Common.Images.ChmWin.BlTgntAreaF;
            this.btnBlTgntSlopeF.Image = BELRARIA.Common.Images.ChmWin.BlTgntSlopeF;
            this.btnBlValley.Image = BELRARIA.Common.Images.ChmWin.BlValley;
            this.btnBlTogether.Image = BELRARIA.Common.Images.ChmWin.BlTogether;
            this.btnBlForwHorz.Image = BELRARIA.Common.Images.ChmWin.BlForwHorz;
            this.btnBlBackHorz.Image = BELRARIA.Common.Images.ChmWin.BlBackHorz;
            this.btnBlFrontTgnt.Image = BELRARIA.Common.Images.ChmWin.BlFrontTangent;
            this.btnBlTailTgnt.Image = BELRARIA.Common.Images.ChmWin.BlTailTangent;
            this.btnEvlNoise.Image = BELRARIA.Common.Images.ChmWin.EvlNoise;
            this.btnEvlDrift.Image = BELRARIA.Common.Images.ChmWin.EvlDrift;

            // The flow-marker button keeps its tag and image but is hidden.
            this.btnPkFlowMarker.Visible = false;


            // The label names the action a click would take: Show while the integration panel is
            // collapsed, Hide while it is open, based on the split state at construction.
            this.lbInteg.Text = this.splitGraph.Panel2Collapsed ? Strs.ChmGnlWin.Show : Strs.ChmGnlWin.Hide;

            // Called for all three integration toolstrips, and only after every button has its tag
            // and image.
            this.tsIntegProc(this.tsInteg);
            this.tsIntegProc(this.tsInteg2);
            this.tsIntegProc(this.tsInteg3);

            // Manual integration on the graph reports completion through two events and
            // cancellation through a third, all handled by this form.
            this.pnlGraph.dis.OnDisIntegEnd1 += new ManuIntegEnd1(OnDisIntegEnd1);
            this.pnlGraph.dis.OnDisIntegEnd += new ManuIntegEnd(OnDisIntegEnd);
            this.pnlGraph.dis.OnDisIntegCancel += new ManuIntegCancel(OnDisIntegCancel);
            // Users may delete integration event rows directly in the grid.
            this.gvInteg.AllowUserToDeleteRows = true;
            this.tpInteg.Text = Strs.ChmGnlWin.Integ;
            this.tpPeakRlt.Text = Strs.ChmGnlWin.PeakRlt;
            this.tpPerform.Text = Strs.ChmGnlWin.Perform;
            this.tpInsConfig.Text = Strs.InstruWin.InsConfig;
            this.tpAudit.Text = Strs.ChmGnlWin.Audit;
            this.tpText.Text = Strs.ChmGnlWin.Text;




            // 色谱结果基本参数
            GvChmGnl.InitGv(ref this.gvRlt, false);
            GvChmGnl.InitGv(ref this.gvPerform, true, false);
            GvChmGnl.InitGv(ref this.gvCombRlt, false);
            // Set after InitGv so these two columns stay editable whatever InitGv configured;
            // Amount is also typed float so edits parse as numbers.
            this.gvRlt.Columns["CmpdName"].ReadOnly = false;  // 让化合物名称进入编辑状态
            this.gvRlt.Columns["Amount"].ReadOnly = false;  // 让含量进入编辑状态
            this.gvRlt.Columns["Amount"].ValueType = typeof(float);
            this.lbCalibFile.Text = Strs.ChmGnlWin.CalibFile;
            this.btnClearCalibFile.Image = BELRARIA.Common.Images.Common.Cross;

            this.lbCalcu.Text = Strs.ChmGnlWin.Calcu;
            // Insertion order fixes the indices: external standard is item 0 and internal standard
            // item 1.
            this.cbCalcu.Items.Add(Strs.ChmGnlWin.Estd);
            this.cbCalcu.Items.Add(Strs.ChmGnlWin.Istd);
            this.gbRltStyle.Text = Strs.ChmGnlWin.RltStyle;
            this.cbrsHideInternal.Text = Strs.ChmGnlWin.HideInternal;
            this.rbrsDtecPeak.Text = Strs.ChmGnlWin.DtecPeak;
            this.rbrsIdentPeak.Text = Strs.ChmGnlWin.IdentPeak;
            this.rbrsCalibPeak.Text = Strs.ChmGnlWin.CalibPeak;
            G.SetCheckBoxToGroupBox(ref cbUseScaleF, gbUseScaleF, Strs.ChmGnlWin.UseScaleF);
            this.lbsfScaleF.Text = Strs.ChmGnlWin.ScaleF;
            this.lbsfUnit.Text = Strs.ChmGnlWin.sfUnit;

            this.gbUnidentPeak.Text = Strs.ChmGnlWin.UnidentPeak;
            this.lbupRespStyle.Text = Strs.ChmGnlWin.upRespStyle;
            // Response style indices follow this order: area 0, height 1, square-root area 2.
            this.cbupRespStyle.Items.Add(Strs.Result.area);
            this.cbupRespStyle.Items.Add(Strs.Result.height);
            this.cbupRespStyle.Items.Add(Strs.Result.sqArea);
            this.lbupFactor.Text = Strs.ChmGnlWin.upFactor;
            this.lbTotalAmount.Text = Strs.ChmGnlWin.TotalAmount;

            this.lbInjVolumn.Text = Strs.MyText.Volumn + ":";

            this.miRltClmSet.Text = Strs.General.ClmSet;
            // Default column sets are captured after InitGv, so they reflect the initialized
            // grids.
            dft_gvRlt = G.DftColumns(this.gvRlt);
            dft_gvCombRlt = G.DftColumns(this.gvCombRlt);
            dft_gvPerform = G.DftColumns(this.gvPerform);

            this.lbpfmClmUT.Text = Strs.ChmGnlWin.ClmUT;
            this.lbpfmClmLength.Text = Strs.ChmGnlWin.ClmLength;
            this.gbpfmClmCalcu.Text = Strs.ChmGnlWin.ClmCalcu;
            this.rbpfmStatistical.Text = Strs.ChmGnlWin.Statistical;
            this.rbpfmFrom50per.Text = Strs.ChmGnlWin.From50per;


            // 仪器配置列信息
            this.lbDescript.Text = this.lbDescript2.Text = Strs.InstruWin.Descript;
            this.lbColumn.Text = this.lbColumn2.Text = Strs.InstruWin.Column;
            this.lbMobilePhase.Text = this.lbMobilePhase2.Text = Strs.InstruWin.MobilePhase;
            this.lbFlowRate.Text = this.lbFlowRate2.Text = Strs.InstruWin.Flow;
            this.lbPressure.Text = this.lbPressure2.Text = Strs.InstruWin.Pressure;
            this.lbDetector.Text = this.lbDetector2.Text = Strs.InstruWin.Detect;
            this.lbTemperature.Text = this.lbTemperature2.Text = Strs.InstruWin.Temp;
            this.lbComment.Text = this.lbComment2.Text = Strs.InstruWin.Note;

            // 色谱图头信息
            this.tpInfo.Text = this.tpInfo2.Text = this.gbInfo.Text = this.gbInfo2.Text = Strs.ChmGnlWin.Info;
            this.lbAnalyst.Text = this.lbAnalyst2.Text = this.lbFiAnalyst.Text = Strs.ChmGnlWin.Analyst;
            this.lbSampleDate.Text = this.lbFiSampleDate.Text = Strs.ChmGnlWin.InjDT;
            this.lbCreateDT.Text = Strs.ChmGnlWin.CreateDT;
            this.lbSampleId.Text = this.lbSampleId2.Text = Strs.MyText.SampleID;
            this.lbInsConfig.Text = this.lbInsConfig2.Text = Strs.MyText.InsConfigFile;
            // Stretches the value label to 5 pixels short of the group box edge; for example, a
            // box 300 wide with the label at left 120 gives a width of 175.
            this.lbInsConfigV.Width = gbInfo.Width - lbInsConfigV.Left - 5;
            this.lbRange.Text = this.lbRange2.Text = Strs.ChmGnlWin.Range;
            this.lbFreq.Text = Strs.ChmGnlWin.Freq;
            this.lbSampTime.Text = Strs.ChmGnlWin.SampTime;


            this.tpParas.Text = this.tpParas2.Text = Strs.ChmGnlWin.Paras;

            this.clmurUser.HeaderText = Strs.ChmGnlWin.UserName;
            this.clmurRead.HeaderText = this.clmFiRead.HeaderText = Strs.Common.Open;
            this.clmurWrite.HeaderText = this.clmFiWrite.HeaderText = Strs.Common.Save;
            // The rights grid starts with one row, and its first cell holds the "any user" text.
            this.gvUserRight.RowCount = 1;
            this.gvUserRight.Rows[0].Cells[0].Value = Strs.ChmGnlWin.AnyUser;
            this.btnFreezeUserRight.Text = Strs.ChmGnlWin.FreezeUserRight;
            this.lbUserRight.Text = Strs.ChmGnlWin.UserRight;

            // 色谱结果修改记录
            this.clmadtUser.HeaderText = Strs.ChmGnlWin.UserName;
            this.clmadtTime.HeaderText = Strs.General.Time;
            this.clmadtStyle.HeaderText = Strs.ChmGnlWin.Style;
            this.clmadtAction.HeaderText = Strs.ChmGnlWin.Action;
            this.clmadtNote.HeaderText = Strs.InstruWin.Note;
            // UI fonts are used for the text tab so the rich text box does not swap fonts
            // automatically.
            this.rtbTxt.LanguageOption = RichTextBoxLanguageOptions.UIFonts;



            #endregion

            #region ==　分隔 |　定量结果

            // 常规定量结果
            dft_gvSmyCom = G.DftColumns(this.gvSummary);
            GvChmGnl.InitGv(ref this.gvSummary, false);
            this.gvSummary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Header resizing is disabled so the fixed 55-pixel height holds for the summary
            // headers.
            this.gvSummary.ColumnHeadersHeight = 55;

            // 隐藏定量表头
            for (int i = 0; i < this.gvSummary.ColumnCount; i++)
                if (!this.gvSummary.Columns[i].Name.StartsWith("clmsc"))
                    this.gvSummary.Columns[i].Visible = false;

            // 记录原始列数
            oriColumnCount = this.gvSummary.ColumnCount;


            // 组合定量列
            this.gvSummary.Tag = new HardCtrl.GvCombineColumnInfo();

            // 常规定量选项
            this.clmscChromName.HeaderText = Strs.ChmGnlWin.ChromName;

            this.clmscAmount.HeaderText = Strs.CalGnlWin.Amount;

            this.clmscSampleID.HeaderText = Strs.MyText.SampleID;

            this.clmscNoise.HeaderText = SysVI.strs.EvlNoise;
            this.clmscDrift.HeaderText = SysVI.strs.EvlDrift;
            // Fixed widths for the noise and drift columns.
            this.clmscNoise.Width = 90;
            this.clmscDrift.Width = 100;


            this.miSmyClmSetCom.Text = Strs.ChmGnlWin.SmyClmSetCom + Strs.General.ClmSet;
            this.miSmyClmSetPara.Text = Strs.ChmGnlWin.SmyClmSetPara + Strs.General.ClmSet;
            this.miSummaryOpt.Text = Strs.ChmGnlWin.SummaryOpt;
            this.miSoIdentPeak.Text = Strs.ChmGnlWin.IdentPeak;
            this.miSoCalibPeak.Text = Strs.ChmGnlWin.CalibPeak;
            this.miSoCmpdPara.Text = Strs.ChmGnlWin.CmpdPara;
            this.miSoParaCmpd.Text = Strs.ChmGnlWin.ParaCmpd;

            // The defaults are cloned first because the summary handler runs next and should find
            // smyParas already filled.
            smyParas = (string[])this.dftSmyParas.Clone();
            // Calls the menu handler directly with miSoCmpdPara as sender and null event args to
            // apply the compound/parameter layout, exactly as if that item had been clicked.
            this.miSummary_Click(miSoCmpdPara, null);


            #endregion

            #region ==　分隔 |　SST结果
            this.clmscUse.HeaderText = Strs.General.Use;
            this.clmscRlt.HeaderText = Strs.ChmGnlWin.Rlt;
            this.clmscCmpdName.HeaderText = Strs.Result.CmpdName;
            this.clmscRetainTime.HeaderText = Strs.Result.RetainTime;

            // SST
            this.miStNew.Text = Strs.Common.New;
            this.miStUpdateFromCalib.Text = Strs.ChmGnlWin.UpdateFromCalib;
            this.miStNew.Image = BELRARIA.Common.Images.Common.New;
            this.clmfstRlt.HeaderText = Strs.ChmGnlWin.fstRlt;
            this.clmfstChromName.HeaderText = Strs.ChmGnlWin.ChromName;


            // SST化合物结果
            GvChmGnl.InitGv(ref this.gvSstCmpd, true);
            GvChmGnl.InitGv(ref this.gvSstCmpd, true, true);
            // Every column to the right of the chromatogram-name column is made editable; if that
            // column is at index 2, columns 3 to the last become writable.
            for (int i = this.clmfstChromName.Index + 1; i < this.gvSstCmpd.ColumnCount; i++) {
                gvSstCmpd.Columns[i].ReadOnly = false;
            }



            // Both formats are centred first; sf1 then switches to right alignment, so only the
            // vertical centring is shared.
            this.sf0.Alignment = this.sf1.Alignment = StringAlignment.Center;
            this.sf0.LineAlignment = this.sf1.LineAlignment = StringAlignment.Center;
            this.sf1.Alignment = StringAlignment.Far;
            // The handler is attached before RowCount is set, so creating the six rows already
            // raises the collection-change event through it.
            this.gvSstCmpd.Rows.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(this.gvSstCmpdRows_CollectionChanged);
            this.gvSstCmpd.RowCount = 6;
            // Defaults are captured after the six rows exist.
            dft_gvSstCmpd = G.DftColumns(this.gvSstCmpd);
            this.miStClmSet.Text = Strs.General.ClmSet;
            this.miStClearCmpdParas.Text = Strs.ChmGnlWin.ClearCmpdParas;
            this.miStClearAllCmpdsParas.Text = Strs.ChmGnlWin.ClearAllCmpdsParas;

            // SST条件
            this.gbSstProperty.Text = Strs.ChmGnlWin.Property;
            this.rbscEP.Text = Strs.ChmGnlWin.EP;
            this.rbscUSP.Text = Strs.ChmGnlWin.USP;
            this.rbscJP.Text = Strs.ChmGnlWin.JP;
            this.lbsstDescript.Text = Strs.InstruWin.Descript;
            #endregion


            /***************************************************
             * 自动处理部分（特殊功能页面）
             **************************************************/
            DisScan.real_refresh = false;

            this.miFiOpenSpec.Text = this.btnFiOpenSpec.Text = Strs.ChmGnlWin.OpenSpec;
            this.miFiCloseSpec.Text = this.btnFiCloseSpec.Text = Strs.ChmGnlWin.CloseSpec;
            this.miFiCloseAllSpec.Text = Strs.ChmGnlWin.CloseAllSpec;
            this.miFiOpenSpec.Image = this.btnFiOpenSpec.Image = BELRARIA.Common.Images.Common.OpenTo2;
            this.miFiCloseSpec.Image = this.btnFiCloseSpec.Image = BELRARIA.Common.Images.Common.Delete;


            // File creation, deletion and renaming in the watched folder are routed to this form's
            // handlers.
            this.watcher.Created += new FileSystemEventHandler(watcher_Created);
            this.watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
            this.watcher.Renamed += new RenamedEventHandler(watcher_Renamed);
            // Runs the tab-change handler with null sender and args to bring the UI in line with
            // the initially selected tab, so that handler must cope with nulls.
            this.tcChromWin_SelectedIndexChanged(null, null);

            // Focus goes to the graph panel last, after all setup is done.
            this.pnlGraph.Select();
        }
        #endregion
    }
}
