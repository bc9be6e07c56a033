/*
 * Loads the program's bitmaps on demand from image files arranged as a base folder, a subfolder
 * for each window group and a file name, and keeps each loaded bitmap in a field so later reads
 * reuse it. The static Images class holds one instance of each Imgs subclass, each built with its
 * subfolder. A property getter calls the shared load helper, which joins G.diSys.FullName,
 * Images.dir, the subfolder and the name; LoadImage then tries a .png file and then a .jpg file.
 * ImgsList reads a fixed set of these properties once to fill a WinForms ImageList and records the
 * position of each image. Images also has helpers that turn a bitmap into an icon and recolor one
 * color of a bitmap.
 */
using System;
using System.Drawing;
using System.IO;

namespace BELRARIA.Common {
    /// <summary>
    /// 图片组关系，总结图片资源
    /// 每一张图片都只保留一份实例
    /// 目录：Images -> 各窗口图片目录 -> 具体图片资源
    /// Image， 由<Imgs>加载
    /// </summary>
    class Images {
        /// <summary>
        /// Base folder placed between G.diSys.FullName and each group's subfolder in Imgs.load; the
        /// parts are joined by plain string concatenation, so the trailing slash is needed.
        /// </summary>
        public static string dir = "Images/";
        /// <summary>
        /// Shared ImgsList. Static initializers run in text order, so IL is created before the
        /// groups below, but its constructor only sets -1 defaults and touches the groups only
        /// inside its ImgList getter, so that order causes no problem.
        /// </summary>
        public static ImgsList IL = new ImgsList();

        /// <summary>
        /// One instance per window group, each given its subfolder under Images.dir; because these
        /// are static fields, all callers share the same cached bitmaps, e.g. ConfigDlg.Hard
        /// resolves to G.diSys.FullName + "Images/Config/Hard" plus ".png" or ".jpg".
        /// </summary>
        public static ImgsCommon    Common = new ImgsCommon(   "Common/");
        public static ImgsGeneral   General = new ImgsGeneral( "General/");
        public static ImgsMainWin   MainWin = new ImgsMainWin( "Main/");
        public static ImgsAccountDlg AccountDlg = new ImgsAccountDlg( "Account/");
        public static ImgsConfigDlg ConfigDlg = new ImgsConfigDlg("Config/");
        public static ImgsAuditWin  AuditWin = new ImgsAuditWin( "Audit/");
        public static ImgsInstruWin InstruWin = new ImgsInstruWin( "Instru/");
        public static ImgsCaliWin   CaliWin   = new ImgsCaliWin(   "Calib/");
        public static ImgsChmWin    ChmWin = new ImgsChmWin(       "ChromProc/");
        
        /// <summary>
        /// Builds an Icon from the native icon handle that Bitmap.GetHicon creates for the given
        /// bitmap, so an icon can be made without any icon file.
        /// </summary>
        public static Icon RetIcon(Bitmap bitmap) { return Icon.FromHandle(bitmap.GetHicon()); }

        /// <summary>
        /// Returns a copy of bitmap in which every pixel whose color equals the pixel at (x, y) is
        /// replaced by color, and leaves the source unchanged; e.g. with (0, 0) and a white corner,
        /// all exactly white pixels in the copy become color. Colors read by GetPixel match only
        /// when their ARGB values are equal, so near shades are kept, and x and y must lie inside
        /// the bitmap or GetPixel throws.
        /// </summary>
        public static Bitmap RetBmp(Bitmap bitmap, int x, int y, System.Drawing.Color color) {
            Bitmap bmp = (Bitmap)bitmap.Clone();
            System.Drawing.Color cTrans = bitmap.GetPixel(x, y);
            // Each test reads the untouched source while the write goes to the copy, so pixels
            // replaced earlier never change which later pixels match.
            for (int i = 0; i < bmp.Width; i++)
                for (int j = 0; j < bmp.Height; j++)
                    if (bitmap.GetPixel(i, j) == cTrans) bmp.SetPixel(i, j, color);
            return bmp;
        }
    }
    /// <summary>
    /// Collects selected Common, ConfigDlg and InstruWin bitmaps into one ImageList and keeps each
    /// one's position in an idx field, so callers can refer to an image by index.
    /// </summary>
    class ImgsList {
        /// <summary>
        /// Each index is -1 until ImgList has been read, and stays -1 afterwards if its bitmap
        /// could not be loaded; read ImgList first or every index is still -1.
        /// </summary>
        public int idxDriver = -1;
        public int idxFolder = -1;
        public int idxFolderOpen = -1;
        public int idxHard = -1;
        public int idxSampler = -1;
        public int idxAutoSampler = -1;
        public int idxGc = -1;
        public int idxTempProg = -1;
        public int idxPump = -1;
        public int idxValve = -1;
        public int idxThermostat = -1;
        public int idxDetector = -1;
        public int idxChannel = -1;
        public int idxRunBaseline = -1;
        public int idxSampling = -1;

        /// <summary>
        /// Created on the first read of ImgList and reused later, so the idx fields are assigned
        /// only once.
        /// </summary>
        private System.Windows.Forms.ImageList imgList = null;
        public System.Windows.Forms.ImageList ImgList {
            get {
                // Images are added in a fixed order and Count - 1 is recorded after each add, so
                // an index depends on how many earlier images loaded: if Driver and Folder load
                // but FolderOpen is missing, idxDriver is 0, idxFolder is 1, idxFolderOpen stays
                // -1 and Hard gets 2.
                if (imgList == null) {
                    imgList = new System.Windows.Forms.ImageList();
                    // Null means neither a .png nor a .jpg file was found, and the image is
                    // skipped. Reading the property here is also what first loads it.
                    if (Images.Common.Driver != null) {
                        imgList.Images.Add(Images.Common.Driver);
                        idxDriver = imgList.Images.Count - 1;
                    }

                    if (Images.Common.Folder != null) {
                        imgList.Images.Add(Images.Common.Folder);
                        idxFolder = imgList.Images.Count - 1;
                    }

                    if (Images.Common.FolderOpen != null) {
                        imgList.Images.Add(Images.Common.FolderOpen);
                        idxFolderOpen = imgList.Images.Count - 1;
                    }

                    // The hardware images from here on come from the configuration group.
                    if (Images.ConfigDlg.Hard != null) {
                        imgList.Images.Add(Images.ConfigDlg.Hard);
                        idxHard = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Sampler != null) {
                        imgList.Images.Add(Images.ConfigDlg.Sampler);
                        idxSampler = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.AutoSampler != null) {
                        imgList.Images.Add(Images.ConfigDlg.AutoSampler);
                        idxAutoSampler = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Gc != null) {
                        imgList.Images.Add(Images.ConfigDlg.Gc);
                        idxGc = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.TempProg != null) {
                        imgList.Images.Add(Images.ConfigDlg.TempProg);
                        idxTempProg = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Pump != null) {
                        imgList.Images.Add(Images.ConfigDlg.Pump);
                        idxPump = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Valve != null) {
                        imgList.Images.Add(Images.ConfigDlg.Valve);
                        idxValve = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Thermostat != null) {
                        imgList.Images.Add(Images.ConfigDlg.Thermostat);
                        idxThermostat = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Detector != null) {
                        imgList.Images.Add(Images.ConfigDlg.Detector);
                        idxDetector = imgList.Images.Count - 1;
                    }

                    if (Images.ConfigDlg.Channel != null) {
                        imgList.Images.Add(Images.ConfigDlg.Channel);
                        idxChannel = imgList.Images.Count - 1;
                    }

                    // The last two entries come from the instrument window group.
                    if (Images.InstruWin.RunBaseline != null) {
                        imgList.Images.Add(Images.InstruWin.RunBaseline);
                        idxRunBaseline = imgList.Images.Count - 1;
                    }

                    if (Images.InstruWin.Sampling != null) {
                        imgList.Images.Add(Images.InstruWin.Sampling);
                        idxSampling = imgList.Images.Count - 1;
                    }
                }
                return imgList;
            }
        }
    }

    /// <summary>
    /// Base for each image group: it stores the subfolder handed over by Images and provides the
    /// static file loaders and the protected load helpers that the lazy properties of the
    /// subclasses call.
    /// </summary>
    abstract class Imgs {
        /// <summary>
        /// Subfolder joined by concatenation after Images.dir, so it ends with a slash, as in
        /// "Config/".
        /// </summary>
        protected string dir = "";
        public Imgs(string dir)  { this.dir = dir; }

        /// <summary>
        /// Loads the exact name given, with no extension added and no transparency applied, and
        /// returns null if the file does not exist. There is no try block here, so an exception
        /// from Image.FromFile on an unreadable file reaches the caller.
        /// </summary>
        public static System.Drawing.Image ImgFile(string file) {
            // Relative names are resolved against the current directory, so it is set to
            // G.DIRECTORY before the existence check.
            Environment.CurrentDirectory = G.DIRECTORY;
            if (File.Exists(file)) return Image.FromFile(file);
            return null;
        }

        /// <summary>
        /// Calls the two-argument form with transparency on, so the color of the top-left pixel
        /// becomes transparent.
        /// </summary>
        public static Bitmap LoadImage(string file) {
            return LoadImage(file, true);
        }

        /// <summary>
        /// Takes a path without an extension, tries file.png first and file.jpg only when no .png
        /// exists, and returns null when neither exists. Any exception inside, such as an
        /// unreadable image, is caught and a 48 by 32 gray bitmap is returned instead, so a missing
        /// file and a broken file give different results.
        /// </summary>
        public static Bitmap LoadImage(string file, bool transparent) {
            try {
                // The current directory is process-wide, so this change also affects any other
                // code that uses relative paths.
                Environment.CurrentDirectory = G.DIRECTORY;
                Bitmap bmp = null;
                string fn = file + ".png";
                if (File.Exists(fn)) bmp = new Bitmap(fn);
                else {
                    fn = file + ".jpg";
                    if (File.Exists(fn))
                        bmp = new Bitmap(fn);
                }

                // Treats the top-left pixel as the background and makes every pixel of exactly
                // that color transparent; e.g. with a white corner, all pure white pixels become
                // transparent, including any inside the picture.
                if (bmp != null && transparent) {
                    Color cTrans = bmp.GetPixel(0, 0);
                    bmp.MakeTransparent(cTrans);
                }
                return bmp;
            }
            catch {
                // Placeholder returned on failure; it is filled pixel by pixel in gray and has no
                // transparency. Properties cache it like a real image, because it is not null.
                Bitmap bmp = new Bitmap(48, 32);
                for (int i = 0; i < bmp.Width; i++)
                    for (int j = 0; j < bmp.Height; j++) bmp.SetPixel(i, j, System.Drawing.Color.Gray);
                return bmp;
            }
        }

        /// <summary>
        /// Builds the name as G.diSys.FullName + Images.dir + this group's subfolder + file; e.g.
        /// for the Config group and "Hard" this gives G.diSys.FullName + "Images/Config/Hard", to
        /// which LoadImage adds ".png" or ".jpg".
        /// </summary>
        protected Bitmap load(string file) { return LoadImage(G.diSys.FullName + Images.dir + dir + file); }
        /// <summary>
        /// Same path rule, but passing false keeps the corner color opaque.
        /// </summary>
        protected Bitmap load(string file, bool transparent) { return LoadImage(G.diSys.FullName + Images.dir + dir + file, transparent); }
    }


    /// <summary>
    /// Images shared by several windows, from the Common/ subfolder. Each property loads its file
    /// on first read and keeps it in the paired field; when loading returns null the field stays
    /// null, so each later read tries the disk again.
    /// </summary>
    class ImgsCommon : Imgs {
        public ImgsCommon(string dir) : base(dir) { }

        /// <summary>
        /// Driver, Folder and FolderOpen are the first three images ImgsList adds to its ImageList.
        /// </summary>
        private Bitmap driver; public Bitmap Driver { get { if (driver == null) driver = load("Driver"); return driver; } }
        private Bitmap folder; public Bitmap Folder { get { if (folder == null) folder = load("Folder"); return folder; } }
        private Bitmap folderOpen; public Bitmap FolderOpen { get { if (folderOpen == null) folderOpen = load("FolderOpen"); return folderOpen; } }
        private Bitmap fileBrowser; public Bitmap FileBrowser { get { if (fileBrowser == null) fileBrowser = load("FileBrowser"); return fileBrowser; } }

        private Bitmap _new; public Bitmap New { get { if (_new == null) _new = load("New"); return _new; } }
        private Bitmap openTo; public Bitmap OpenTo { get { if (openTo == null) openTo = load("openTo"); return openTo; } }
        private Bitmap openTo2; public Bitmap OpenTo2 { get { if (openTo2 == null) openTo2 = load("OpenTo2"); return openTo2; } }
        private Bitmap save; public Bitmap Save { get { if (save == null) save = load("Save"); return save; } }
        private Bitmap save2; public Bitmap Save2 { get { if (save2 == null) save2 = load("Save2"); return save2; } }
        private Bitmap saveAs; public Bitmap SaveAs { get { if (saveAs == null) saveAs = load("SaveAs"); return saveAs; } }

        private Bitmap delete; public Bitmap Delete { get { if (delete == null) delete = load("Delete"); return delete; } }
        private Bitmap preview; public Bitmap Preview { get { if (preview == null) preview = load("Preview"); return preview; } }
        private Bitmap print; public Bitmap Print { get { if (print == null) print = load("Print"); return print; } }
        private Bitmap ok; public Bitmap Ok { get { if (ok == null) ok = load("Ok"); return ok; } }

        private Bitmap cross; public Bitmap Cross { get { if (cross == null) cross = load("Cross"); return cross; } }
        /// <summary>
        /// Reads the file named Question2, not Question.
        /// </summary>
        private Bitmap question; public Bitmap Question { get { if (question == null) question = load("Question2"); return question; } }
    }


    /// <summary>
    /// Images from the General/ subfolder, loaded lazily with the same rule: the result is cached
    /// only when it is not null.
    /// </summary>
    class ImgsGeneral : Imgs {
        public ImgsGeneral(string dir) : base(dir) { }

        private Bitmap sets; public Bitmap Sets { get { if (sets == null) sets = load("Sets"); return sets; } }
        private Bitmap option; public Bitmap Option { get { if (option == null) option = load("Option"); return option; } }
        private Bitmap rptStyle; public Bitmap RptStyle { get { if (rptStyle == null) rptStyle = load("RptStyle"); return rptStyle; } }

        private Bitmap top; public Bitmap Top { get { if (top == null) top = load("Top"); return top; } }
        private Bitmap up; public Bitmap Up { get { if (up == null) up = load("Up"); return up; } }
        private Bitmap down; public Bitmap Down { get { if (down == null) down = load("Down"); return down; } }
        private Bitmap bottom; public Bitmap Bottom { get { if (bottom == null) bottom = load("Bottom"); return bottom; } }
    }


    /// <summary>
    /// Main window images from the Main/ subfolder.
    /// </summary>
    class ImgsMainWin : Imgs {
        public ImgsMainWin(string dir) : base(dir) { }

        /// <summary>
        /// Each group that has an Icon property loads a file named Icon from its own subfolder, so
        /// MainWin.Icon and ConfigDlg.Icon are separate bitmaps from separate files.
        /// </summary>
        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }
        private Bitmap caliGnl; public Bitmap CaliGnl { get { if (caliGnl == null) caliGnl = load("CaliGnl"); return caliGnl; } }
        private Bitmap chromGnl; public Bitmap ChromGnl { get { if (chromGnl == null) chromGnl = load("ChromGnl"); return chromGnl; } }
        private Bitmap about; public Bitmap About { get { if (about == null) about = load("About"); return about; } }
        private Bitmap aboutBng; public Bitmap AboutBng { get { if (aboutBng == null) aboutBng = load("AboutBng"); return aboutBng; } }
    }


    /// <summary>
    /// Holds only the Icon bitmap of the Account/ group.
    /// </summary>
    class ImgsAccountDlg : Imgs {
        public ImgsAccountDlg(string dir) : base(dir) { }

        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }
        
    }


    /// <summary>
    /// Images from Config/. Hard, Sampler, AutoSampler, Gc, TempProg, Pump, Valve, Thermostat,
    /// Detector and Channel are also read by ImgsList when it builds the shared ImageList, and that
    /// read is what loads them if nothing else has yet.
    /// </summary>
    class ImgsConfigDlg : Imgs {
        public ImgsConfigDlg(string dir) : base(dir) { }

        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }

        private Bitmap none; public Bitmap None { get { if (none == null) none = load("None"); return none; } }
        private Bitmap noInstru; public Bitmap NoInstru { get { if (noInstru == null) noInstru = load("NoInstru"); return noInstru; } }
        private Bitmap hasInstru; public Bitmap HasInstru { get { if (hasInstru == null) hasInstru = load("HasInstru"); return hasInstru; } }
        private Bitmap sampler; public Bitmap Sampler { get { if (sampler == null) sampler = load("Sampler"); return sampler; } }
        private Bitmap autoSampler; public Bitmap AutoSampler { get { if (autoSampler == null) autoSampler = load("AutoSampler"); return autoSampler; } }
        private Bitmap gc; public Bitmap Gc { get { if (gc == null) gc = load("Gc"); return gc; } }
        private Bitmap tempProg; public Bitmap TempProg { get { if (tempProg == null) tempProg = load("TempProg"); return tempProg; } }
        private Bitmap pump; public Bitmap Pump { get { if (pump == null) pump = load("Pump"); return pump; } }
        private Bitmap valve; public Bitmap Valve { get { if (valve == null) valve = load("Valve"); return valve; } }
        private Bitmap thermostat; public Bitmap Thermostat { get { if (thermostat == null) thermostat = load("Thermostat"); return thermostat; } }
        private Bitmap detector; public Bitmap Detector { get { if (detector == null) detector = load("Detector"); return detector; } }
        private Bitmap channel; public Bitmap Channel { get { if (channel == null) channel = load("Channel"); return channel; } }
        private Bitmap hard; public Bitmap Hard { get { if (hard == null) hard = load("Hard"); return hard; } }
    }


    /// <summary>
    /// Images from the Audit/ subfolder.
    /// </summary>
    class ImgsAuditWin : Imgs {
        public ImgsAuditWin(string dir) : base(dir) { }

        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }
        private Bitmap sysInfo; public Bitmap SysInfo { get { if (sysInfo == null) sysInfo = load("SysInfo"); return sysInfo; } }
        private Bitmap openInstru; public Bitmap OpenInstru { get { if (openInstru == null) openInstru = load("OpenInstru"); return openInstru; } }
        private Bitmap closeInstru; public Bitmap CloseInstru { get { if (closeInstru == null) closeInstru = load("CloseInstru"); return closeInstru; } }
        /// <summary>
        /// Reads the file named PDF, in capitals.
        /// </summary>
        private Bitmap pdf; public Bitmap Pdf { get { if (pdf == null) pdf = load("PDF"); return pdf; } }
        private Bitmap edit; public Bitmap Edit { get { if (edit == null) edit = load("Edit"); return edit; } }
    }


    /// <summary>
    /// Images from Instru/, including a numbered set of instrument bitmaps held in an array.
    /// </summary>
    class ImgsInstruWin : Imgs {
        public ImgsInstruWin(string dir) : base(dir) { }

        /// <summary>
        /// Cached array of numbered images; null until Icons is first read.
        /// </summary>
        private Bitmap[] icons;
        public Bitmap[] Icons {
            get {
                // Fills all twelve slots on the first read, and slot i holds file Instru(i+1), so
                // Icons[0] is Instru1 and Icons[11] is Instru12. A slot whose file is missing
                // stays null, and because the array itself is then not null, those files are not
                // tried again on later reads.
                if (icons == null) {
                    icons = new Bitmap[12];
                    for (int i = 0; i < icons.Length; i++) icons[i] = load("Instru" + (i+1));
                }
                return icons;
            }
        }
        private Bitmap inject; public Bitmap Inject { get { if (inject == null) inject = load("Inject"); return inject; } }
        private Bitmap snapshot; public Bitmap Snapshot { get { if (snapshot == null) snapshot = load("Snapshot"); return snapshot; } }
        private Bitmap stop; public Bitmap Stop { get { if (stop == null) stop = load("Stop"); return stop; } }
        private Bitmap abort; public Bitmap Abort { get { if (abort == null) abort = load("Abort"); return abort; } }
        private Bitmap scan; public Bitmap Scan { get { if (scan == null) scan = load("Scan"); return scan; } }
        /// <summary>
        /// RunBaseline and Sampling are the last two images ImgsList adds, after the configuration
        /// group.
        /// </summary>
        private Bitmap runBaseline; public Bitmap RunBaseline { get { if (runBaseline == null) runBaseline = load("RunBaseline"); return runBaseline; } }
        private Bitmap sampling; public Bitmap Sampling { get { if (sampling == null) sampling = load("Sampling"); return sampling; } }
        private Bitmap combineShow; public Bitmap CombineShow { get { if (combineShow == null) combineShow = load("CombineShow"); return combineShow; } }
        private Bitmap seperateShow; public Bitmap SeperateShow { get { if (seperateShow == null) seperateShow = load("SeperateShow"); return seperateShow; } }
    }


    /// <summary>
    /// Images from the Calib/ subfolder; the path comes from the string passed in Images, not from
    /// the class name.
    /// </summary>
    class ImgsCaliWin : Imgs {
        public ImgsCaliWin(string dir) : base(dir) { }

        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }

        private Bitmap addAllPeaks; public Bitmap AddAllPeaks { get { if (addAllPeaks == null) addAllPeaks = load("AddAllPeaks"); return addAllPeaks; } }
        private Bitmap addExistPeaks; public Bitmap AddExistPeaks { get { if (addExistPeaks == null) addExistPeaks = load("AddExistPeaks"); return addExistPeaks; } }
        private Bitmap addPeak; public Bitmap AddPeak { get { if (addPeak == null) addPeak = load("AddPeak"); return addPeak; } }
    }


    /// <summary>
    /// Images from ChromProc/; as in the other groups, each bitmap is loaded on first read, made
    /// transparent at its top-left color, and cached once loading returns non-null.
    /// </summary>
    class ImgsChmWin : Imgs {
        public ImgsChmWin(string dir) : base(dir) { }

        private Bitmap icon; public Bitmap Icon { get { if (icon == null) icon = load("Icon"); return icon; } }

        private Bitmap overlayMode; public Bitmap OverlayMode { get { if (overlayMode == null) overlayMode = load("OverlayMode"); return overlayMode; } }
        private Bitmap previous; public Bitmap Previous { get { if (previous == null) previous = load("Previous"); return previous; } }
        private Bitmap next; public Bitmap Next { get { if (next == null) next = load("Next"); return next; } }

        /// <summary>
        /// All properties below load from the same ChromProc/ folder, and each uses a file named
        /// like its property.
        /// </summary>
        private Bitmap gblPeakWidth; public Bitmap GblPeakWidth { get { if (gblPeakWidth == null) gblPeakWidth = load("GblPeakWidth"); return gblPeakWidth; } }
        private Bitmap gblThreshold; public Bitmap GblThreshold { get { if (gblThreshold == null) gblThreshold = load("GblThreshold"); return gblThreshold; } }
        private Bitmap gblDtcDelay; public Bitmap GblDtcDelay { get { if (gblDtcDelay == null) gblDtcDelay = load("GblDtcDelay"); return gblDtcDelay; } }
        private Bitmap pkDtecNeg; public Bitmap PkDtecNeg { get { if (pkDtecNeg == null) pkDtecNeg = load("PkDtecNeg"); return pkDtecNeg; } }
        private Bitmap pkBlAuto; public Bitmap PkBlAuto { get { if (pkBlAuto == null) pkBlAuto = load("PkBlAuto"); return pkBlAuto; } }
        private Bitmap pkBlManu; public Bitmap PkBlManu { get { if (pkBlManu == null) pkBlManu = load("PkBlManu"); return pkBlManu; } }
        private Bitmap pkWidth; public Bitmap PkWidth { get { if (pkWidth == null) pkWidth = load("PkWidth"); return pkWidth; } }
        private Bitmap pkThreshold; public Bitmap PkThreshold { get { if (pkThreshold == null) pkThreshold = load("PkThreshold"); return pkThreshold; } }
        private Bitmap pkAddPositive; public Bitmap PkAddPositive { get { if (pkAddPositive == null) pkAddPositive = load("PkAddPositive"); return pkAddPositive; } }
        private Bitmap pkAddNegtive; public Bitmap PkAddNegtive { get { if (pkAddNegtive == null) pkAddNegtive = load("PkAddNegtive"); return pkAddNegtive; } }
        private Bitmap pkSeperate; public Bitmap PkSeperate { get { if (pkSeperate == null) pkSeperate = load("PkSeperate"); return pkSeperate; } }
        private Bitmap pkCut; public Bitmap PkCut { get { if (pkCut == null) pkCut = load("PkCut"); return pkCut; } }
        private Bitmap pkHalfWidth; public Bitmap PkHalfWidth { get { if (pkHalfWidth == null) pkHalfWidth = load("PkHalfWidth"); return pkHalfWidth; } }
        private Bitmap pkArea; public Bitmap PkArea { get { if (pkArea == null) pkArea = load("PkArea"); return pkArea; } }
        private Bitmap pkVale; public Bitmap PkVale { get { if (pkVale == null) pkVale = load("PkVale"); return pkVale; } }
        private Bitmap pkSolventPeak; public Bitmap PkSolventPeak { get { if (pkSolventPeak == null) pkSolventPeak = load("PkSolventPeak"); return pkSolventPeak; } }
        private Bitmap pkFlowMarker; public Bitmap PkFlowMarker { get { if (pkFlowMarker == null) pkFlowMarker = load("PkFlowMarker"); return pkFlowMarker; } }
        private Bitmap pkGroupAdd; public Bitmap PkGroupAdd { get { if (pkGroupAdd == null) pkGroupAdd = load("PkGroupAdd"); return pkGroupAdd; } }

        private Bitmap blTgntAreaF; public Bitmap BlTgntAreaF { get { if (blTgntAreaF == null) blTgntAreaF = load("BlTgntAreaF"); return blTgntAreaF; } }
        private Bitmap blTgntSlopeF; public Bitmap BlTgntSlopeF { get { if (blTgntSlopeF == null) blTgntSlopeF = load("BlTgntSlopeF"); return blTgntSlopeF; } }
        private Bitmap blValley; public Bitmap BlValley { get { if (blValley == null) blValley = load("BlValley"); return blValley; } }
        private Bitmap blTogether; public Bitmap BlTogether { get { if (blTogether == null) blTogether = load("BlTogether"); return blTogether; } }
        private Bitmap blForwHorz; public Bitmap BlForwHorz { get { if (blForwHorz == null) blForwHorz = load("BlForwHorz"); return blForwHorz; } }
        private Bitmap blBackHorz; public Bitmap BlBackHorz { get { if (blBackHorz == null) blBackHorz = load("BlBackHorz"); return blBackHorz; } }
        private Bitmap blFrontTangent; public Bitmap BlFrontTangent { get { if (blFrontTangent == null) blFrontTangent = load("BlFrontTangent"); return blFrontTangent; } }
        private Bitmap blTailTangent; public Bitmap BlTailTangent { get { if (blTailTangent == null) blTailTangent = load("BlTailTangent"); return blTailTangent; } }

        /// <summary>
        /// EvlNoise and EvlDrift follow the same lazy rule; ImgsList reads nothing from this group,
        /// so they load only when a caller reads them.
        /// </summary>
        private Bitmap evlNoise; public Bitmap EvlNoise { get { if (evlNoise == null) evlNoise = load("EvlNoise"); return evlNoise; } }
        private Bitmap evlDrift; public Bitmap EvlDrift { get { if (evlDrift == null) evlDrift = load("EvlDrift"); return evlDrift; } }
    }
}
