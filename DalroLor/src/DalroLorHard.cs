/*
 * Builds and runs the instrument layer for one workstation configuration. The constructor creates
 * every device control in a fixed 39-slot table and gives each one a shared display page. It then
 * picks a subset into nctrls by style number and collects the ports that subset needs into the
 * static coms list. The main window's load and closing handlers open and close those ports.
 * InstruWin connects each opened control's port to its protocol parser and binds channels to the
 * sampler opened most recently. While any channel is open, a background worker ticks every 5 ms
 * and drains each channel's trigger queue; Save and Load persist the base state plus each port's
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using HardStyle = System.UInt32;
using HardCtrl;
using GeneralCtrls;
using DalroLor.Page.Trigger;
using DalroLor.Page.Sampler;

namespace DalroLor
{
    /// <summary>
    /// Each instance owns the ctrls and nctrls it sets up in its constructor, while ports, parsers
    /// and pages are static and so shared by every instance; only coms is reset, by the
    /// constructor.
    /// </summary>
    public class DalroLorHard : Hard
    {
        #region 变量
        /// <summary>
        /// Supplies the base names (pump, detector, channel, sampler, and so on) that the
        /// constructor appends numbers and suffixes to.
        /// </summary>
        private DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// Slot numbers of the three Channel controls in ctrls; configurations pick channels
        /// through these constants rather than literal indices, and the third sits at 19 among the
        /// other devices.
        /// </summary>
        public const int idxChnl0 = 10;
        public const int idxChnl1 = 11;
        public const int idxChnl2 = 19;
        //输出日志
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        //-----------输出控件（共用结构）
        private static SamplerPage samplerPage = new SamplerPage();
        /// <summary>
        /// Each page object is created once and assigned as CtrlPageStyle to every control of its
        /// kind, so, for example, all three channels display through this single chnlPage.
        /// </summary>
        private static ChnlPage chnlPage = new ChnlPage();
        private static PumpPage10T pumpPage10T = new PumpPage10T();
        private static DtcrPage10T dtcrPage10T = new DtcrPage10T();
        private static PumpPage1180 pumpPage1180 = new PumpPage1180();
        private static DtcrPage1180 dtcrPage1180 = new DtcrPage1180();
        private static AutoSamplerPage1180 autoSamplerPage1180 = new AutoSamplerPage1180();
        private static ThermPage1180 thermPage1180 = new ThermPage1180();
        private static PumpPageTJ0 pumpPageTJ0 = new PumpPageTJ0();
        private static DtcrPageBJ0 dtcrPageBJ0 = new DtcrPageBJ0();
        private static PumpPageBJ0 pumpPageBJ0 = new PumpPageBJ0();
        private static WorkSitePageN2000 workSitePageN2000 = new WorkSitePageN2000();
        private static WorkSitePageWeb workSitePageWeb = new WorkSitePageWeb();
        private static DtcrPage10T_1309 dtcrPage10T_1309 = new DtcrPage10T_1309();
        private static PumpPage10T_1309 pumpPage10T_1309 = new PumpPage10T_1309();
        private static PumpPagePle10 pumpPagePle10 = new PumpPagePle10();
        private static PageGC08 pageGC08 = new PageGC08();
        private static WorkSitePageVI2010 workSitePageVI2010 = new WorkSitePageVI2010();
        private static PumpPageAISer pumpPageAISer = new PumpPageAISer();
        private static AutoSamplerPageAISer autoSamplerPageAISer = new AutoSamplerPageAISer();
        private static TriggerPage10Tv2_11 trigger10Tv2_11 = new TriggerPage10Tv2_11();
        private static SamplerPage10Tv2_11 samplerPage10Tv2_11 = new SamplerPage10Tv2_11();
        #endregion

        #region com
        /// <summary>
        /// One port per device link; families with several physical links get an array, indexed in
        /// the order the constructor wires the controls to them.
        /// </summary>
        public static SpCom spCom1180 = new SpCom("LC-1180", "COM1", 115200, Parity.Odd, 20);//前1000个为公用号
        /// <summary>
        /// Index 0 serves pump 1 and index 1 serves pump 2; style 202 renames both before adding
        /// them to coms.
        /// </summary>
        public static SpCom[] spComPle10 = new SpCom[] 
        {
            new SpCom("PREP(P1)", "COM1", 9600, Parity.None, 100),//前1000个为公用号
            new SpCom("PREP(P2)", "COM1", 9600, Parity.None, 100),//前1000个为公用号
        };
        public static SpCom spComN2000 = new SpCom("N2000", "COM1", 9600);//前1000个为公用号
        public static SpCom[] spComTJ0 = new SpCom[]
        {
            new SpCom("LC-Laballiance(P1)", "COM1", 9600),//前1000个为公用号
            new SpCom("LC-Laballiance(P2)", "COM1", 9600),//前1000个为公用号
        };
        /// <summary>
        /// Indices 0 and 1 are the pump links and index 2 is the detector link; styles 202 and 205
        /// take single elements rather than the whole array.
        /// </summary>
        public static SpCom[] spCom10T_1309 = new SpCom[] 
        {
            new SpCom("LC-10Tv2.10(P1)", "COM1", 9600, Parity.None, 200),//前1000个为公用号
            new SpCom("LC-10Tv2.10(P2)", "COM1", 9600, Parity.None, 200),//前1000个为公用号
            new SpCom("LC-10Tv2.10(D)", "COM1", 9600, Parity.None, 200),//前1000个为公用号
        };
        /// <summary>
        /// Index 0 is the detector link and 1 to 4 are pump links, matching slots 16, 17, 20, 21
        /// and 22.
        /// </summary>
        public static SpCom[] spComBJ0 = new SpCom[]
        {
            new SpCom("LC-Ourlab(D)", "COM1", 9600),//前1000个为公用号
            new SpCom("LC-Ourlab(P1)", "COM1", 9600),//前1000个为公用号
            new SpCom("LC-Ourlab(P2)", "COM1", 9600),//前1000个为公用号
            new SpCom("LC-Ourlab(P3)", "COM1", 9600),//前1000个为公用号
            new SpCom("LC-Ourlab(P4)", "COM1", 9600),//前1000个为公用号
        };
        /// <summary>
        /// Index 0 serves both pumps in slots 35 and 36; index 1 serves the autosampler in slot 37.
        /// </summary>
        public static SpCom[] spComAIser = new SpCom[]
        {
            new SpCom("AI-12", "COM1", 9600),
            new SpCom("AS-11", "COM1", 9600),
        };
        public static TcpCom tcpComWeb = new TcpCom("LC-Net", 8000);//前1000个为公用号
        public static TcpCom tcpComGC08 = new TcpCom("GC-08", 8000);//前1000个为公用号
        /// <summary>
        /// USB link for slots 12–14 and 25–28; style 200 reuses it for its detector and renames it,
        /// and softVersion 1 renames it again.
        /// </summary>
        public static UsbCom usbCom10T = new UsbCom("LC-10Tvp", 300);//前1000个为公用号
        public static UsbCom usbComVI2010 = new UsbCom("VI2010", 100);//前1000个为公用号
        /// <summary>
        /// Link for the trigger control in slot 38, which is built with a null parser, so InstruWin
        /// installs no receive handler for it.
        /// </summary>
        public static SpCom spCom10Tv2_11 = new SpCom("LC-10Tv2.11(T)", "COM1", 9600, Parity.None, 20);

        /// <summary>
        /// Ports the chosen configuration needs, filled once by the constructor; the window
        /// handlers open and close exactly this list, and Save and Load persist it in this order.
        /// </summary>
        public static List<Com> coms = new List<Com>();
        #endregion

        #region 通讯协议
        /// <summary>
        /// A single parser is shared by every control on the same link; for example, all seven
        /// controls on spCom1180 use resolve1180.
        /// </summary>
        static Resolve resolve1180 = new Protocol1180();
        static Resolve resolveWeb = new ResolveWeb();
        static Resolve resolveN2000 = new ResolveN2000();
        static Resolve resolve10T = new Resolve10T();
        /// <summary>
        /// One parser per link, so each serial stream is decoded on its own; positions follow the
        /// port arrays, except in resolve10T_1309 where the detector on port 2 uses parser 0 and
        /// the pumps use parsers 1 and 2.
        /// </summary>
        static Resolve[] resolveTJ0 = new ResolveTJ0[] { new ResolveTJ0(), new ResolveTJ0() };
        static Resolve[] resolveBJ0 = new ResolveBJ0[] { new ResolveBJ0(), new ResolveBJ0(), new ResolveBJ0(), new ResolveBJ0(), new ResolveBJ0() };
        static Resolve[] resolve10T_1309 = new Resolve10T_1309[] { new Resolve10T_1309(), new Resolve10T_1309(), new Resolve10T_1309() };
        static Resolve[] resolvePle10 = new ResolvePle10[] { new ResolvePle10(), new ResolvePle10() };
        static Resolve resolveGC08 = new ProtocolGC08();
        static Resolve resolveVI2010 = new ProtocolVI2010();
        /// <summary>
        /// Both pumps in slots 35 and 36 share parser 0, matching their shared port.
        /// </summary>
        static Resolve[] resolveAISer = new ProtocolAISer[] { new ProtocolAISer(), new ProtocolAISer() };
        #endregion

        #region 外部触发
        /// <summary>
        /// Polling worker that drains the channel trigger queues; it is created in the constructor
        /// and started or stopped only through bgwRun.
        /// </summary>
        public BackgroundWorker bgw;
        #endregion

        /// <summary>
        /// Keeps the style passed to the constructor even when Constant.Safedog makes the switch
        /// use Constant.Edition instead.
        /// </summary>
        private uint hardStyle;
        /// <summary>
        /// The sampler that channels opened next will attach to; InstruWin sets it when a sampler
        /// opens and clears it on any close.
        /// </summary>
        private SamplerP samplerP;

        #region 外部计时器
        /// <summary>
        /// Win32 high-resolution tick counter, read by PfmCounter.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern Int16 QueryPerformanceCounter(ref Int64 x);

        /// <summary>
        /// Number of counter ticks per second, read by PfmFrequency.
        /// </summary>
        [DllImport("Kernel32.dll")]
        private static extern Int16 QueryPerformanceFrequency(ref Int64 x);
        #endregion

        #region 构造及初始化
        /// <summary>
        /// Builds all controls, assigns their pages, chooses the active subset and its ports by
        /// style, links parsers to that subset, then sets up the worker and window hooks. Any
        /// exception is only logged, so a failure such as an unreadable softVersion leaves every
        /// later step undone.
        /// </summary>
        public DalroLorHard(HardStyle hardStyle) : base(hardStyle)
        {
            try {
                // Copies the global test flag into Com before any port is opened.
                Com.test = Constant.TEST;
                // coms is static, so clearing it drops ports added by an earlier instance and
                // limits the list to this configuration.
                coms.Clear();
                this.hardStyle = hardStyle;
                Name = "LC-1180";
                // Every slot from 0 to 38 is filled below, and nctrls later refers to a subset of
                // these same objects.
                ctrls = new CtrlP[39];
                ctrls[4] = new Sampler(this, strs.Sampler, 0);
                ctrls[18] = new Sampler(this, strs.Sampler, 1);
                ctrls[idxChnl0] = new Channel(this, strs.Channel, 0);
                ctrls[idxChnl1] = new Channel(this, strs.Channel, 1);
                ctrls[idxChnl2] = new Channel(this, strs.Channel, 2);
                // The value after the name differs for each control that shares spCom1180 and
                // resolve1180 (0xd0, 0xc0, 0xc1, 0xc2, 0xa0, 0x01, 0x70).
                ctrls[0] = new Valve1180(this, strs.Valve + "(1180)", 0xd0, spCom1180, resolve1180);
                ctrls[1] = new Pump1180(this, strs.Pump + 1 + "(1180)", 0xc0, spCom1180, resolve1180);
                ctrls[2] = new Pump1180(this, strs.Pump + 2 + "(1180)", 0xc1, spCom1180, resolve1180);
                ctrls[3] = new PumpQuat(this, strs.PumpF + "(1180)", 0xc2, spCom1180, resolve1180);
                ctrls[5] = new AutoSampler1180(this, strs.AutoSampler + "(1180)", 0xa0, spCom1180, resolve1180);
                ctrls[6] = new Thermostat1180(this, strs.Thermostat + "(1180)", 0x01, spCom1180, resolve1180);
                ctrls[7] = new Detector1180(this, strs.Detector + "(1180)", 0x70, spCom1180, resolve1180);
                ctrls[8] = new WorkSiteWeb(this, strs.WorkSite + "(web)", 0xff, tcpComWeb, resolveWeb);
                ctrls[9] = new WorkSiteN2000(this, strs.WorkSite + "(N2000)", 0xff, spComN2000, resolveN2000);
                ctrls[12] = new Pump10T(this, strs.Pump + 1 + "(10Tvp)", 0x02, usbCom10T, resolve10T);
                ctrls[13] = new Pump10T(this, strs.Pump + 2 + "(10Tvp)", 0x03, usbCom10T, resolve10T);
                ctrls[14] = new Detector10T(this, strs.Detector + "(10Tvp)", 0x01, usbCom10T, resolve10T);
                // Both pumps pass 0xff and are kept apart only by having separate ports and
                // parsers.
                ctrls[15] = new PumpTJ0(this, strs.Pump + 1 + "(SerieIII)", 0xff, spComTJ0[0], resolveTJ0[0]);
                ctrls[30] = new PumpTJ0(this, strs.Pump + 2 + "(SerieIII)", 0xff, spComTJ0[1], resolveTJ0[1]);
                // The four pumps after this detector all pass 0x10 and differ only by port and
                // parser, indices 1 to 4.
                ctrls[16] = new DetectorBJ0(this, strs.Detector + "(Ourlab)", 0x51, spComBJ0[0], resolveBJ0[0]);
                ctrls[17] = new PumpBJ0(this, strs.Pump + 1 + "(Ourlab)", 0x10, spComBJ0[1], resolveBJ0[1]);
                ctrls[20] = new PumpBJ0(this, strs.Pump + 2 + "(Ourlab)", 0x10, spComBJ0[2], resolveBJ0[2]);
                ctrls[21] = new PumpBJ0(this, strs.Pump + 3 + "(Ourlab)", 0x10, spComBJ0[3], resolveBJ0[3]);
                ctrls[22] = new PumpBJ0(this, strs.Pump + 4 + "(Ourlab)", 0x10, spComBJ0[4], resolveBJ0[4]);
                // The detector takes port index 2 but parser index 0, while the pumps in slots 31
                // and 32 take ports 0 and 1 with parsers 1 and 2.
                ctrls[23] = new Detector10T_1309(this, strs.Detector + "(10Tv2.10)", 0x01, spCom10T_1309[2], resolve10T_1309[0]);
                ctrls[31] = new Pump10T_1309(this, strs.Pump + 1 + "(10Tv2.10)", 0x02, spCom10T_1309[0], resolve10T_1309[1]);
                ctrls[32] = new Pump10T_1309(this, strs.Pump + 2 + "(10Tv2.10)", 0x03, spCom10T_1309[1], resolve10T_1309[2]);
                ctrls[24] = new PumpPle10(this, strs.Pump + 1 + "(Ple)", 0x02, spComPle10[0], resolvePle10[0]);
                ctrls[34] = new PumpPle10(this, strs.Pump + 2 + "(Ple)", 0x03, spComPle10[1], resolvePle10[1]);
                //-----------10Tv2.10增加4个泵
                ctrls[25] = new Pump10T(this, strs.Pump + 3 + "(10Tvp)", 0x04, usbCom10T, resolve10T);
                ctrls[26] = new Pump10T(this, strs.Pump + 4 + "(10Tvp)", 0x05, usbCom10T, resolve10T);
                ctrls[27] = new Pump10T(this, strs.Pump + 5 + "(10Tvp)", 0x06, usbCom10T, resolve10T);
                ctrls[28] = new Pump10T(this, strs.Pump + 6 + "(10Tvp)", 0x07, usbCom10T, resolve10T);
                ctrls[29] = new GC08(this, "GC-9860", 0x01, tcpComGC08, resolveGC08);
                //---------VI2010
                ctrls[33] = new WorkSiteVI2010(this, strs.WorkSite + "(VI2010)", 1, usbComVI2010, resolveVI2010);
                //---------升维模型
                ctrls[35] = new PumpAISer(this, strs.Pump + 1 +  "(AI-12)", 1, spComAIser[0], resolveAISer[0]);
                // Shares both port and parser index 0 with slot 35 and differs only by name.
                ctrls[36] = new PumpAISer(this, strs.Pump + 2 +  "(AI-12)", 1, spComAIser[0], resolveAISer[0]);
                ctrls[37] = new AutoSamplerAISer(this, strs.AutoSampler + "(AS-11)", 1, spComAIser[1], resolveAISer[1]);
                // With a null parser, both the parser-table loop below and InstruWin skip parser
                // wiring for this control.
                ctrls[38] = new Trigger10Tv2_11(this, strs.Trigger, 0x27, spCom10Tv2_11, null);

                // Chained assignments give several controls the same static page instance.
                ctrls[4].CtrlPageStyle = ctrls[18].CtrlPageStyle = samplerPage;
                ctrls[idxChnl0].CtrlPageStyle = ctrls[idxChnl1].CtrlPageStyle = ctrls[idxChnl2].CtrlPageStyle = chnlPage;
                ctrls[0].CtrlPageStyle = ctrls[1].CtrlPageStyle = ctrls[2].CtrlPageStyle = ctrls[3].CtrlPageStyle = pumpPage1180;
                ctrls[5].CtrlPageStyle = autoSamplerPage1180;
                ctrls[6].CtrlPageStyle = thermPage1180;
                ctrls[7].CtrlPageStyle = dtcrPage1180;
                ctrls[8].CtrlPageStyle = workSitePageWeb;
                ctrls[9].CtrlPageStyle = workSitePageN2000;
                // Slots 12 and 13 and the four added pumps in slots 25–28 all display through
                // pumpPage10T.
                ctrls[12].CtrlPageStyle = ctrls[13].CtrlPageStyle = ctrls[25].CtrlPageStyle = ctrls[26].CtrlPageStyle = ctrls[27].CtrlPageStyle = ctrls[28].CtrlPageStyle = pumpPage10T;
                ctrls[14].CtrlPageStyle = dtcrPage10T;
                ctrls[15].CtrlPageStyle = ctrls[30].CtrlPageStyle = pumpPageTJ0;
                ctrls[16].CtrlPageStyle = dtcrPageBJ0;
                ctrls[17].CtrlPageStyle = ctrls[20].CtrlPageStyle = ctrls[21].CtrlPageStyle = ctrls[22].CtrlPageStyle = pumpPageBJ0;
                ctrls[23].CtrlPageStyle = dtcrPage10T_1309;
                ctrls[31].CtrlPageStyle = ctrls[32].CtrlPageStyle = pumpPage10T_1309;
                ctrls[24].CtrlPageStyle = ctrls[34].CtrlPageStyle = pumpPagePle10;
                ctrls[29].CtrlPageStyle = pageGC08;
                ctrls[33].CtrlPageStyle = workSitePageVI2010;
                ctrls[35].CtrlPageStyle = ctrls[36].CtrlPageStyle = pumpPageAISer;
                ctrls[37].CtrlPageStyle = autoSamplerPageAISer;
                ctrls[38].CtrlPageStyle = trigger10Tv2_11;

                // Reassigns the parameter, not the field, so only the switch below sees
                // Constant.Edition.
                if (Constant.Safedog) hardStyle = Constant.Edition;
                FileService fs = new FileService(Application.StartupPath + "\\config.ini");
                // A missing or non-numeric value makes int.Parse throw; the outer catch logs it,
                // and the rest of construction is skipped.
                int softVersion = int.Parse(fs.ReadValue("config", "3", "softVersion"));
                float freq;
                // Each case sets Name and fills nctrls in a fixed order. It copies the sampling
                // frequency from the detector or work site into its channels, gives that device
                // the channels to feed, sets instrument numbers and adds the needed ports to coms.
                // A style that no case lists changes none of these.
                switch (hardStyle)
                {
                    case 5://VI2010
                        Name = "VI2010";
                        // Positions are fixed as sampler, work site, then two channels; the casts
                        // below depend on this order.
                        this.nctrls = new Ctrl[] { ctrls[4], ctrls[33], ctrls[idxChnl0], ctrls[idxChnl1] };
                        ((Channel)nctrls[2]).freq = ((Channel)nctrls[3]).freq = freq = ((WorkSite)nctrls[1]).freq;
                        ((WorkSite)nctrls[1]).channels = new Channel[] { (Channel)nctrls[2], (Channel)nctrls[3] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = 0;
                        coms.Add(usbComVI2010);
                        break;
                    case 2:
                    case 3://10Tvp
                        Name = "LC-10Tvp";
                        // Order is two pumps, sampler, detector, channel; the casts to Detector at
                        // 3 and Channel at 4 depend on it.
                        this.nctrls = new Ctrl[] { ctrls[12], ctrls[13], ctrls[4], ctrls[14], ctrls[idxChnl0] };
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        coms.Add(usbCom10T);
                        break;
                    case 4://1180
                        Name = "LC-1180";
                        this.nctrls = new Ctrl[] { ctrls[0], ctrls[1], ctrls[2], ctrls[3], ctrls[4], ctrls[5], ctrls[6], ctrls[7], ctrls[idxChnl0] };
                        ((Channel)nctrls[8]).freq = ((Detector)nctrls[7]).freq;
                        ((Detector)nctrls[7]).channels = new Channel[] { (Channel)nctrls[8] };
                        // Indices 0, 3 and 5 (valve, PumpQuat, autosampler) get no insNo here and
                        // keep the value they already hold.
                        nctrls[1].insNo = nctrls[2].insNo = nctrls[4].insNo = nctrls[6].insNo = nctrls[7].insNo = nctrls[8].insNo = 0;
                        coms.Add(spCom1180);
                        break;
                    case 100://net
                        Name = "LC-Net";
                        // Two samplers and three channels around one work site; the samplers and
                        // channels are renamed with numbers so the user can tell them apart.
                        this.nctrls = new Ctrl[] { ctrls[4], ctrls[18], ctrls[8], ctrls[idxChnl0], ctrls[idxChnl1], ctrls[idxChnl2] };
                        nctrls[0].Name = strs.Sampler + "1";
                        nctrls[1].Name = strs.Sampler + "2";
                        nctrls[3].Name = strs.Channel + "1";
                        nctrls[4].Name = strs.Channel + "2";
                        nctrls[5].Name = strs.Channel + "3";
                        ((Channel)nctrls[3]).freq = ((Channel)nctrls[4]).freq = ((Channel)nctrls[5]).freq = freq = ((WorkSite)nctrls[2]).freq;
                        ((WorkSite)nctrls[2]).channels = new Channel[] { (Channel)nctrls[3], (Channel)nctrls[4], (Channel)nctrls[5] };
                        // Sampler 1 and channels 1–2 form instrument 0, and sampler 2 and channel
                        // 3 form instrument 1; InstruWin compares these numbers to decide when a
                        // newly opened sampler replaces the current one.
                        nctrls[0].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        nctrls[1].insNo = nctrls[5].insNo = 1;
                        coms.Add(tcpComWeb);
                        break;
                    case 101://N2000
                        Name = "N2000";
                        this.nctrls = new Ctrl[] { ctrls[4], ctrls[18], ctrls[9], ctrls[idxChnl0], ctrls[idxChnl1] };
                        nctrls[0].Name = strs.Sampler + "1";
                        nctrls[1].Name = strs.Sampler + "2";
                        nctrls[3].Name = strs.Channel + "1";
                        nctrls[4].Name = strs.Channel + "2";
                        ((Channel)nctrls[3]).freq = ((Channel)nctrls[4]).freq = freq = ((WorkSite)nctrls[2]).freq;
                        ((WorkSite)nctrls[2]).channels = new Channel[] { (Channel)nctrls[3], (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[2].insNo = nctrls[3].insNo = 0;
                        // For example, sampler 1 (insNo 0) goes with channel 1, and sampler 2
                        // (insNo 1) goes with channel 2 and the work site's second stream.
                        nctrls[1].insNo = nctrls[4].insNo = 1;
                        coms.Add(spComN2000);
                        break;
                    case 102:
                        Name = "10Tvp-N2000";
                        // Combines two sources: the detector feeds the single channel at index 6,
                        // and the work site feeds channels 7 and 8, each source with its own
                        // frequency.
                        this.nctrls = new Ctrl[] { ctrls[12], ctrls[13], ctrls[4], ctrls[18], ctrls[14], ctrls[9], ctrls[idxChnl0], ctrls[idxChnl1], ctrls[idxChnl2] };
                        nctrls[2].Name = strs.Sampler + "1";
                        nctrls[3].Name = strs.Sampler + "2";
                        nctrls[6].Name = "10T" + strs.Channel;
                        nctrls[7].Name = "N2000" + strs.Channel + "1";
                        nctrls[8].Name = "N2000" + strs.Channel + "2";
                        ((Channel)nctrls[6]).freq = ((Detector)nctrls[4]).freq;
                        ((Channel)nctrls[7]).freq = ((Channel)nctrls[8]).freq = freq = ((WorkSite)nctrls[5]).freq;
                        ((Detector)nctrls[4]).channels = new Channel[] { (Channel)nctrls[6] };
                        ((WorkSite)nctrls[5]).channels = new Channel[] { (Channel)nctrls[7], (Channel)nctrls[8] };
                        // Instrument 0 is the pumps, sampler 1, the detector and its channel;
                        // instrument 1 is sampler 2, the work site and its two channels.
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[4].insNo = nctrls[6].insNo = 0;
                        nctrls[3].insNo = nctrls[5].insNo = nctrls[7].insNo = nctrls[8].insNo = 1;
                        coms.Add(spComN2000);
                        coms.Add(usbCom10T);
                        break;
                    case 200://TJ-0古德培（泵X2，检测器）古德培有2个，都用同一个二进制文件，版本号是一样的
                        Name = "LC-Laballiance";
                        // Reuses slot 14's detector and its USB port; only the detector name and
                        // the port name change.
                        nctrls = new Ctrl[] { ctrls[15], ctrls[30], ctrls[4], ctrls[14], ctrls[idxChnl0] };
                        nctrls[3].Name = "Laballiance" + strs.Detector;
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        // The port is static and the rename is not undone, so it keeps this name
                        // for the rest of the process.
                        usbCom10T.Name = "LC-Laballiance(D)";
                        coms.Add(usbCom10T);
                        coms.AddRange(spComTJ0);
                        break;
                    case 201://BJ-0（泵X4，检测器X2）
                        Name = "LC-Ourlab";
                        // Four pumps, a sampler, a detector and two channels; the detector feeds
                        // both channels at one frequency.
                        this.nctrls = new Ctrl[] { ctrls[17], ctrls[20], ctrls[21], ctrls[22], ctrls[4], ctrls[16], ctrls[idxChnl0], ctrls[idxChnl1] };
                        nctrls[6].Name = strs.Channel + "1";
                        nctrls[7].Name = strs.Channel + "2";
                        ((Channel)nctrls[6]).freq = ((Channel)nctrls[7]).freq = freq = ((Detector)nctrls[5]).freq;
                        ((Detector)nctrls[5]).channels = new Channel[] { (Channel)nctrls[6], (Channel)nctrls[7] };
                        for (int i = 0; i < nctrls.Length; i++)
                        {
                            nctrls[i].insNo=0;
                        }
                        coms.AddRange(spComBJ0);
                        break;
                    case 202://A3050 Prep
                        Name = "LC-PREP";
                        // The pumps come from slots 24 and 34 but the detector comes from slot 23,
                        // so coms gets the two pump ports plus only detector port index 2.
                        this.nctrls = new Ctrl[] { ctrls[24], ctrls[34], ctrls[4], ctrls[23], ctrls[idxChnl0] };
                        nctrls[0].Name = strs.PumpSY + 1;
                        nctrls[1].Name = strs.PumpSY + 2;
                        nctrls[3].Name = strs.Detector;
                        nctrls[4].Name = strs.Channel;
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        spComPle10[0].Name = strs.PumpSY + 1;
                        spComPle10[1].Name = strs.PumpSY + 2;
                        spCom10T_1309[2].Name = strs.Detector;
                        coms.AddRange(spComPle10);
                        coms.Add(spCom10T_1309[2]);
                        break;
                    case 203://10Tv2.10
                        Name = "LC1-10Tv2.10";
                        // Uses the whole spCom10T_1309 array: both pump ports and the detector
                        // port.
                        this.nctrls = new Ctrl[] { ctrls[31], ctrls[32], ctrls[4], ctrls[23], ctrls[idxChnl0] };
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        coms.AddRange(spCom10T_1309);
                        break;
                    case 204:
                        Name = "LC-10Tv2.11";
                        //用SamplerPage10Tv2_11代替SamplerPage
                        this.nctrls = new Ctrl[] { ctrls[31], ctrls[32], ctrls[4], ctrls[38], ctrls[23], ctrls[idxChnl0] };
                        // Overrides the page assigned above, so only this style shows ctrls[4]
                        // through samplerPage10Tv2_11.
                        ctrls[4].CtrlPageStyle = samplerPage10Tv2_11;
                        ((Channel)nctrls[5]).freq = ((Detector)nctrls[4]).freq;
                        ((Detector)nctrls[4]).channels = new Channel[] { (Channel)nctrls[5] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = nctrls[5].insNo = 0;
                        coms.AddRange(spCom10T_1309);
                        coms.Add(spCom10Tv2_11);
                        break;
                    case 205://AS11
                        Name = "AS-11";
                        // Slot 37 takes the sampler's position, so this set has no plain Sampler;
                        // ports are added one at a time: pumps first, then the autosampler link,
                        // then the detector link.
                        this.nctrls = new Ctrl[] { ctrls[31], ctrls[32], ctrls[37], ctrls[23], ctrls[idxChnl0] };
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        coms.Add(spCom10T_1309[0]);
                        coms.Add(spCom10T_1309[1]);
                        coms.Add(spComAIser[1]);
                        coms.Add(spCom10T_1309[2]);
                        break;
                    case 300://GC9860
                        Name = "GC-9860";
                        // The frequency is a fixed 20 rather than being read from a device.
                        this.nctrls = new Ctrl[] { ctrls[4], ctrls[29], ctrls[idxChnl0], ctrls[idxChnl1] };
                        ((Channel)nctrls[2]).freq = ((Channel)nctrls[3]).freq = freq = 20;
                        ((GC08)nctrls[1]).channels = new List<Channel>(new Channel[] { (Channel)nctrls[2], (Channel)nctrls[3] });
                        for (int i = 0; i < nctrls.Length; i++) nctrls[i].insNo = 0;
                        coms.Add(tcpComGC08);
                        break;
                    case 999:
                        Name = "LC-TEST";
                        // Both pumps and the autosampler from slots 35–37, plus the slot-23
                        // detector; coms gets both spComAIser links and detector port index 2.
                        nctrls = new Ctrl[] { ctrls[35], ctrls[36], ctrls[37], ctrls[23], ctrls[idxChnl0] };
                        ((Channel)nctrls[4]).freq = ((Detector)nctrls[3]).freq;
                        ((Detector)nctrls[3]).channels = new Channel[] { (Channel)nctrls[4] };
                        nctrls[0].insNo = nctrls[1].insNo = nctrls[2].insNo = nctrls[3].insNo = nctrls[4].insNo = 0;
                        coms.AddRange(spComAIser);
                        coms.Add(spCom10T_1309[2]);
                        break;
                }
                // Runs after the switch against fixed slots 12–14, so it applies whatever style
                // was chosen; the renamed controls only appear if the chosen set includes them.
                if (softVersion == 1)
                {
                    Name = "Lanrafen S60";
                    ctrls[12].Name = strs.Pump;
                    ctrls[13].Name = strs.Pump;
                    ctrls[14].Name = strs.Detector;
                    usbCom10T.Name = "Lanrafen S60";
                }
                
                // Gives each active control's parser a table of all active controls in nctrls
                // order. For example, in style 999 slots 35 and 36 share resolveAISer[0], so that
                // parser is filled twice with the same five-entry table, and slot 37's parser gets
                // the same table.
                for (int i = 0; i < nctrls.Length; i++)
                {
                    if (((CtrlP)nctrls[i]).resolve != null)
                    {
                        ((CtrlP)nctrls[i]).resolve.ctrlPs = new CtrlP[nctrls.Length];
                        for (int j = 0; j < nctrls.Length; j++)
                        {
                            ((CtrlP)nctrls[i]).resolve.ctrlPs[j] = (CtrlP)nctrls[j];
                        }
                    }
                }
                //-----后台线程
                this.bgw = new BackgroundWorker();
                // Progress reports carry the poll ticks from DoWork to ProgressChanged, and
                // cancellation support lets bgwRun(false) end the loop.
                this.bgw.WorkerReportsProgress = true;
                this.bgw.WorkerSupportsCancellation = true;
                this.bgw.DoWork += new DoWorkEventHandler(this.DoWork);
                this.bgw.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
                //定义协议控件：必须放在后面，
                dlgSetup = new DalroLorDlg();


                // These handlers are static and act on the static coms, so they always work on the
                // ports of the latest configuration.
                BaseHC.AppendUnique(OnMainWin_Load);
                BaseHC.AppendUnique(OnMainWin_Closing);
                BaseHC.AppendUnique(OnMainWin_WndProc);
                log.Debug("===============初始化结束（test="+Constant.TEST+",version="+hardStyle+"）=======================");
                log.Debug("=============com（sendcmdLog=" + Com.sendcmdLog + ",cmdDetail=" + Com.cmdDetail + "）=======================");
            }
            catch (Exception e)
            {
                // Errors are only logged; the object keeps whatever state was set before the
                // failure.
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }

        /*窗口加载完成响应事件
         * 打开各个仪器的串口
         */
        static protected void OnMainWin_Load(IntPtr handle)
        {
            // Opens only the ports flagged needOpen.
            for (int i = 0; i < coms.Count; i++)
            {
                try {
                    if (coms[i].needOpen) coms[i].open();
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Error(e.StackTrace);
                    // A port that fails to open is flagged not to open again and is closed, and
                    // the loop moves on to the remaining ports.
                    coms[i].needOpen = false;
                    coms[i].close();
                }
            }
        }

        //窗口关闭相应事件
        static protected void OnMainWin_Closing()
        {
            //外部触发
            for (int i = 0; i < coms.Count;i++ )
                if(coms[i].IsOpen) 
                    coms[i].close();
        }

        /*用户在MainWin窗口将消息显式传递到各通道*/
        static protected void OnMainWin_WndProc(ref Message m)
        {
        }
        #endregion

        #region 增加或删除仪器配置
        //由于会存在停止时，直接删除仪器的情况，但是还存在数据，会出现问题，所以目前不允许删除仪器
        List<Channel> insUseChannels = new List<Channel>();
        /// <summary>
        /// Instrument number of the current samplerP, compared when another sampler is opened.
        /// </summary>
        int insNo = 0;
        /// <summary>
        /// Called when a control is opened or closed. Opening hooks the control's parser to its
        /// port if that port is already open and starts the port's worker, and it makes a sampler
        /// current. Opening a channel also attaches it to the current sampler, applies its
        /// frequency and starts trigger polling. Closing unhooks the port and, for channels, stops
        /// polling once no open channel remains. Errors are logged and shown in a message box.
        /// </summary>
        public override void InstruWin(bool open, Ctrl ctrl)
        {
            try
            {
                CtrlP cp;
                if (open)
                {//设置串口处理函数
                    cp = ctrl as CtrlP;
                    log.Debug("配置仪器[" + cp.GetType() + "]" + cp.Name + " open=" + open);
                    Com com = cp.com;
                    if(com!=null && com.IsOpen)
                    {
                        // Only controls with a parser get a receive handler; the port's worker
                        // starts either way.
                        if (cp.resolve != null)
                            cp.com.onDataReceived = new Com.OnDataReceived(cp.resolve.dataReceived);
                        com.bgwRun(true);
                    }
                    // A sampler becomes current when none is set or when its insNo differs from
                    // the last one. For example, if a sampler with insNo 0 is current and a
                    // sampler with insNo 1 is opened, the new one replaces it with an empty
                    // channel list; reopening one with the same insNo keeps the existing list.
                    if (cp is SamplerP && (samplerP == null || insNo != cp.insNo))
                    {
                        insNo = cp.insNo;
                        samplerP = cp as SamplerP;
                        samplerP.channels = new List<Channel>();
                    }
                    if (cp is Detector && Constant.TEST) ((Detector)cp).StartMauTest();
                    if (cp is WorkSite && Constant.TEST) ((WorkSite)cp).StartMauTest();
                    // A channel joins whichever sampler is current at that moment, so a sampler
                    // must be opened before its channels for them to be linked.
                    if (cp is Channel)
                    {//23详细中，通道分别绑定到相同进样泵
                        if (samplerP != null)
                        { samplerP.channels.Add(cp as Channel); ((Channel)cp).sampler = samplerP; }
                        ((Channel)cp).SetFreq(((Channel)cp).freq);
                        insUseChannels.Add((cp as Channel));
                        // Does nothing if the worker is already running.
                        bgwRun(true);
                    }
                }
                else
                {
                    cp = ctrl as CtrlP;
                    if (cp.com!=null&&cp.com.IsOpen)
                    {
                        cp.com.onDataReceived = null;
                        cp.com.bgwRun(false);
                    }
                    //23详细中，通道分别绑定到相同进样泵
                    if (cp is Channel)
                    {
                        insUseChannels.Remove((cp as Channel));
                        // Polling stops only when the last open channel is closed.
                        if (insUseChannels.Count == 0) bgwRun(false);
                    }
                    // Cleared on every close, including a channel's, so a channel opened next
                    // attaches to no sampler until a sampler is opened again.
                    samplerP = null;
                }
            }catch(Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                // Shows the error to the user as well as logging it.
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region 线程执行
        #region 外部触发
        /*询问串口数据可用，异步处理
         */
        public bool bgwRun(bool start)
        {
            try
            {
                // Repeated calls are harmless: starting a busy worker or stopping an idle one does
                // nothing and still returns true.
                if (start)
                {
                    if (!bgw.IsBusy)
                    {
                        log.Debug("外部触发线程开启");
                        bgw.RunWorkerAsync();
                    }
                }
                else
                {
                    if (bgw.IsBusy)
                    {
                        log.Debug("外部触发线程关闭");
                        // CancelAsync only sets CancellationPending; DoWork sees it on its next
                        // loop check, within about 5 ms.
                        bgw.CancelAsync();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error("外部触发接收线程" + (start ? "启动" : "关闭") + "失败：" + e.Message);
                log.Error(e.StackTrace);
                // Failures are rethrown as a new Exception with a readable message, so callers
                // such as InstruWin report it in their own catch.
                throw new Exception("外部触发接收线程" + (start ? "启动" : "关闭") + "失败：" + e.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread: it empties every open channel's queue once, then posts
        /// progress value 1 every 5 ms until cancellation is requested.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Entries queued before the worker started are discarded, so only triggers that arrive
            // while polling count.
            foreach (Ctrl ctrl in insUseChannels)
            {
                ((Channel)ctrl).keyQueue.Clear();
            }
            while (!bgw.CancellationPending)
            {
                // ReportProgress raises ProgressChanged through the context captured by
                // RunWorkerAsync, so trigger handling runs there rather than on this thread.
                bgw.ReportProgress(1);
                Thread.Sleep(5);
            }
            Thread.Sleep(5);
        }
        /// <summary>
        /// Handles each poll tick; only value 1 is acted on, and any other value is ignored.
        /// </summary>
        protected virtual void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int threadN = e.ProgressPercentage;
            Channel ch;
            switch (threadN)
            {
                case 1://外触发
                    foreach (Ctrl ctrl in insUseChannels)
                    {
                        ch = (Channel)ctrl;
                        if (ch.keyQueue.Count > 0)
                        {
                            // Each queued entry's value is dropped and triggers one extControl
                            // call; for example, three queued keys give three calls in this tick.
                            while (ch.keyQueue.Count > 0)
                            {
                                ch.keyQueue.Dequeue();
                                ch.extControl();
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
        #endregion

        #region Hard实现
        public override object Clone()
        {
            return this;
        }
        public override bool Linking
        {
            // Reports a live link except in test mode.
            get { return !Constant.TEST; }
        }
        public override void Save(BinaryWriter bw)
        {
            try
            {
                base.Save(bw);
                // Layout is the base data, then an Int32 count, then each port's own data in coms
                // order; Load reads this layout back.
                bw.Write(coms.Count);
                for (int i = 0; i < coms.Count; i++)
                {
                    coms[i].Save(bw);
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }
        public override void Load(BinaryReader br)
        {
            try
            {
                base.Load(br);
                // The stored count decides how many port entries are read, each applied to coms at
                // the same position, so the saved list must line up with this configuration's
                // coms. If the stream holds more entries than coms, indexing throws and the
                // exception is only logged.
                int n = br.ReadInt32();
                for (int i = 0; i < n; i++)
                    coms[i].Load(br);
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }
        #endregion
        #region 计时器
        /// <summary>
        /// Raw tick count; dividing the difference of two reads by PfmFrequency gives seconds. For
        /// example, 2,500,000 ticks at 10,000,000 ticks per second is 0.25 s.
        /// </summary>
        public static long PfmCounter()
        {
            long x = 0;
            DalroLorHard.QueryPerformanceCounter(ref x);
            return x;
        }
        /// <summary>
        /// Ticks per second of the same counter, the divisor for PfmCounter differences.
        /// </summary>
        public static long PfmFrequency()
        {
            long x = 0;
            DalroLorHard.QueryPerformanceFrequency(ref x);
            return x;
        }
        #endregion
    }
}
