/*
 * Base class for turning received commands into actions on an array of CtrlP controllers, with
 * logging switches read from config.ini in the application's startup folder. Subclasses override
 * dataReceived, and callers can attach onReceive to get info strings.
 */
using System;
using System.Net.Sockets;
using GeneralCtrls;
using HardCtrl;
using log4net;
using System.Windows.Forms;

namespace DalroLor
{
    public class Resolve
    {
        //生成机构控制器
        public CtrlP[] ctrlPs;
        protected bool resLog;//是否在接受终端通讯记录
        protected bool filterrLog;//是否在记录过滤掉的数据
        public delegate void OnReceive(string info);
        public OnReceive onReceive;
        public Resolve()
        {
            // This constructor leaves ctrlPs null, so a subclass using it must assign the array
            // before dataReceived touches it.
            resLog = false;
            FileService fileRead = new FileService(Application.StartupPath + "\\config.ini");
            string pd = fileRead.ReadValue("config", "false", "receiveLog");
            // Only the exact string "true" turns a switch on; "True" or any other value leaves it
            // false.
            if (pd.Equals("true"))
                resLog = true;
            string pd2 = fileRead.ReadValue("config", "false", "filterrLog");
            if (pd2.Equals("true"))
                filterrLog = true;
        }
        public Resolve(CtrlP[] ctrlPs)
        {
            this.ctrlPs = ctrlPs;

            resLog = false;
            filterrLog = false;
            FileService fileRead = new FileService(Application.StartupPath + "\\config.ini");
            string pd = fileRead.ReadValue("config", "false", "receiveLog");
            if (pd.Equals("true"))
                resLog = true;
            string pd2 = fileRead.ReadValue("config", "false", "filterrLog");
            if (pd2.Equals("true"))
                filterrLog = true;
        }
        /// <summary>
        /// 继承基类的函数，要求在最后调用CmdManager.processCmd处理命令
        /// </summary>
        public virtual bool dataReceived(Cmd cmd)
        {
            // The base handles nothing and reports false for every command.
            return false;
        }
    }
}
