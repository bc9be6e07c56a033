/*
 * Sets and reads four-channel valve proportions over the 1180 protocol. Percent converts each
 * value to tenths of a percent, then sends four set commands and an update. ParsePercent stores
 * the values reported for channels 0-3, and four per-channel queries are registered in
 * send.sendTmrCmds.
 */
using System;
using HardCtrl;
using GeneralCtrls;
using System.Windows.Forms;

namespace DalroLor
{
    public class Valve1180 : Valve
    {
        Send1180 send;
        public Valve1180(Hard hard, string name, byte hwc, Com com, Resolve resolve)
            : base(hard, name, hwc, com, resolve)
        {
            send = new Send1180(this);
            send.sendTmrCmds = new Cmd[4]
            { 
                new Cmd(null,(resolve as Protocol1180).QueryValvePercent(0),"获得A比例"),
                new Cmd(null,(resolve as Protocol1180).QueryValvePercent(1),"获得B比例"),
                new Cmd(null,(resolve as Protocol1180).QueryValvePercent(2),"获得C比例"),
                new Cmd(null,(resolve as Protocol1180).QueryValvePercent(3),"获得D比例"),
            };

        }
        public override void Percent(float[] percents)
        {
            if (percents.Length != 4) throw new Exception("必须设置4个比例");
            // Each value is rounded to one decimal and then scaled to tenths, so 12.34 becomes
            // 123.
            int a = (int)(Math.Round(percents[0], 1) * 10);
            int b = (int)(Math.Round(percents[1], 1) * 10);
            int c = (int)(Math.Round(percents[2], 1) * 10);
            int d = (int)(Math.Round(percents[3], 1) * 10);
            // When d is 0 and a, b and c total less than 1000 tenths, nothing is sent and the
            // method returns.
            if(d==0 && 1000-a-b-c>0)return;
            if (d < 0) throw new Exception("比例不正确(a=" + a / 10 + " b=" + b / 10 + " c=" + c / 10 + " d=" + d / 10 + ")，请重新设置");
            send.SendCmd((resolve as Protocol1180).SetValvePercent(0, a), "设置a百分比" + (a / 10f).ToString("0.0"));
            send.SendCmd((resolve as Protocol1180).SetValvePercent(1, b), "设置b百分比" + (b / 10f).ToString("0.0"));
            send.SendCmd((resolve as Protocol1180).SetValvePercent(2, c), "设置c百分比" + (c / 10f).ToString("0.0"));
            send.SendCmd((resolve as Protocol1180).SetValvePercent(3, d), "设置d百分比" + (d / 10f).ToString("0.0"));
            send.SendCmd((resolve as Protocol1180).SetValveUpdate(), "更新数据");
            
            // Outside test mode percents changes only through ParsePercent.
            if (test)
            {
                this.percents[0] = a / 10f;
                this.percents[1] = b / 10f;
                this.percents[2] = c / 10f;
                this.percents[3] = d / 10f;
            }
        }


        public void ParsePercent(byte abcd, float value)
        {
            // abcd selects channel 0-3; a larger index throws IndexOutOfRangeException.
            this.percents[abcd] = value;
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
