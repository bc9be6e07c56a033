/*
 * Holds the localized UI texts for the LcCom1 dialog and device views, one public field per text.
 * Each value pairs a Chinese and an English text separated by a NUL character and passes the pair
 * to SS.ps, whose result is stored. The fields are set per instance, so every new LcCom1Strs runs
 * SS.ps again.
 */
using System;
using System.Windows.Forms;
using GeneralCtrls;
using HardCtrl;

namespace LcCom1
{
	/// <summary>
	/// Members used elsewhere but not declared here, such as Current, DisConn, Pump or Sets, come
	/// from MyText.
	/// </summary>
	public class LcCom1Strs:MyText
    {
        public string COM = SS.ps("串口" +'\0'+ "COM");
        public string SamePump = SS.ps("配置了相同的泵！" + '\0' + "Equip the same pump!");
        /// <summary>
        /// NACK and WAIT hold error texts: one for a rejected command and one for a command that
        /// cannot run now.
        /// </summary>
        public string NACK = SS.ps("命令错误！" + '\0' + "Command error!");
        public string WAIT = SS.ps("当前不能执行！" + '\0' + "Cannt execute now!");

        public string Serial = SS.ps("序列号" + '\0' + "Serial");
        public string Version = SS.ps("版本" + '\0' + "Version");
        public string Pressure = SS.ps("压力" + '\0' + "Pressure");
        public string Event = SS.ps("事件" + '\0' + "Event");
        public string Error = SS.ps("故障" + '\0' + "Error");
        public string PressMin = SS.ps("最小" + '\0' + "Min");
        public string PressMax = SS.ps("最大" + '\0' + "Max");
        public string Correct = SS.ps("矫正" + '\0' + "Correct");
        /// <summary>
        /// Embedded newlines split a label across lines, and the two languages need not break
        /// alike; PressZero, for example, breaks only in the Chinese text.
        /// </summary>
        public string PressZero = SS.ps("压力\n清零" + '\0' + "P. Zero");
        public string PressFreq = SS.ps("压力更\n新(Hz)" + '\0' + "Pressure\nRef.(Hz)");
        public string Start = SS.ps("启动" + '\0' + "Start");
        public string Stop = SS.ps("停止" + '\0' + "Stop");
        public string SealTotal = SS.ps("密封圈\n总排" + '\0' + "Seal\nTotal");
        public string StartDate = SS.ps("启动\n日期" + '\0' + "Start\nDate");
        public string Mode = SS.ps("模式" + '\0' + "Mode");

        public string gdtLow = SS.ps("低压" + '\0' + "Low Press.");
        public string gdtHigh1 = SS.ps("高压A" + '\0' + "High A");
        public string gdtHigh2 = SS.ps("高压B" + '\0' + "High B");
        public string gdtHigh3 = SS.ps("高压C" + '\0' + "High C");
        public string gdtHigh4 = SS.ps("高压D" + '\0' + "High D");
        public string gdtAux = SS.ps("辅助" + '\0' + "Aux.");
        public string Read = SS.ps("读出" + '\0' + "Read");

        public string De = SS.ps("氘" + '\0' + "De");
        public string Wo = SS.ps("钨" + '\0' + "Wo");
        public string DeLgt = SS.ps("氘灯" + '\0' + "DeLgt");
        public string WoLgt = SS.ps("钨灯" + '\0' + "WoLgt");
        public string Open = SS.ps("打开" + '\0' + "Open");
        public string Range = SS.ps("范围" + '\0' + "Range");
        public string Wave = SS.ps("波长" + '\0' + "Wave");
        public string OpenLgt = SS.ps("开 灯" + '\0' + "Open Light");
        public string CloseLgt = SS.ps("关 灯" + '\0' + "Close Light");
        public string InitWave = SS.ps("波长初始化" + '\0' + "Init. Wave");
        public string AutoZero = SS.ps("自动清零" + '\0' + "AutoZero");
    
    }
}
