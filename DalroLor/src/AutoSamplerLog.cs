/*
 * Shows a shared list of log strings in a read-only text box and keeps it current by polling. A
 * Windows Forms timer, started when the form loads, appends once a second every entry past the
 * last index shown. Clear empties the box and moves the shared start index, so windows loaded
 * later skip what was cleared. Save writes the trimmed text to a chosen file, and closing the form
 * stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using GeneralCtrls;

namespace DalroLor
{
    public partial class AutoSamplerLog : Form
    {
        static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        static DalroLorStrs strs = new DalroLorStrs();
        /// <summary>
        /// The second constructor replaces this with the caller's list, so both hold the same list
        /// object and entries the caller adds appear on the next tick.
        /// </summary>
        public List<String> logList = new List<string>();
        /// <summary>
        /// startCount is static, so every open log window shares it. Clearing in one window
        /// changes where any window starts after loading.
        /// </summary>
        int currCount = 0;
        static int startCount = 0;
        Timer tmr = new Timer();
        public AutoSamplerLog()
        {
            InitializeComponent();
            this.Text = strs.ViewLog;
            this.saveToolStripMenuItem.Text = strs.Save;
            this.clearToolStripMenuItem.Text = strs.Clear;
            this.tbLog.ScrollToCaret();
        }
         public AutoSamplerLog(List<String> list)
        {
            InitializeComponent();
            this.Text = strs.ViewLog;
            logList = list;
        }
         void tmr_Tick(object sender, EventArgs e)
         {
             // Starts at the last index shown. Example: with currCount 3 and Count 5, entries 3
             // and 4 are appended and currCount becomes 5. If the list shrank below currCount,
             // nothing is appended and currCount drops to the new count.
             for (int i = currCount; i < logList.Count; i++)
             {
                 this.tbLog.AppendText(logList[i] + "\r\n");
             }
             currCount = logList.Count;
         }
         private void AutoSamplerLog_Load(object sender, EventArgs e)
         {
             
             tbLog.Clear();
             // Entries before the shared start index are skipped, so a window opened after a Clear
             // shows only the entries added since then.
             currCount = startCount;
             tmr.Interval = 1000;
             tmr.Tick += new EventHandler(tmr_Tick);
             tmr.Enabled = true;
            
         }

         private void saveToolStripMenuItem_Click(object sender, EventArgs e)
         {
             FileStream fs = null;
             StreamWriter sw = null;
             try
             {
                 this.saveDlg.Filter = "文本文件(*.txt)|*.txt";
                 if (this.saveDlg.ShowDialog() == DialogResult.OK)
                 {
                     string fileName = saveDlg.FileName;
                     fs = new FileStream(fileName, FileMode.Create);
                     sw = new StreamWriter(fs);
                     // Trim drops leading and trailing whitespace, including the final line break
                     // added after each entry.
                     sw.Write(tbLog.Text.Trim());
                 }
             }
             catch (Exception ex)
             {
                 log.Error(ex.Message);
                 log.Error(ex.StackTrace);
                 // The exception is logged and then replaced by a new one whose message is a fixed
                 // prefix plus the original message. The finally block still closes the writer
                 // before the stream.
                 throw new Exception("保存失败" + ex.Message);
             }
             finally
             {
                 if (sw != null) sw.Close();
                 if (fs != null) fs.Close();
             }
         }

         private void clearToolStripMenuItem_Click(object sender, EventArgs e)
         {
             tbLog.Text = "";
             // This window's own currCount is untouched, so its timer keeps appending only entries
             // added after this point.
             startCount = logList.Count;

         }

         private void AutoSamplerLog_FormClosed(object sender, FormClosedEventArgs e)
         {
             // Stops the once-a-second ticks that would otherwise keep appending to this form's
             // text box after it closes.
             this.tmr.Enabled = false;
         }



    }
   
}
