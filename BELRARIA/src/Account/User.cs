/*
 * Represents one account and its separate window-state file. The account fields go through Save
 * and Load into the shared account file, with the password kept only as a digest. LoadWi and
 * SaveWi handle a file named after the user; it is read at most once per object and written only
 * after that read.
 */
using System;
using System.IO;
using System.Text;
using BELRARIA.Common;
using SysVI;

namespace BELRARIA.Account
{
    /// <summary>
    /// 用户账户：密码、权限、显示选项；个人文件（窗口状态）在登录时载入，退出时保存
    /// </summary>
    public class User
    {
        public string name = "";
        public string descript = "";
        /// <summary>
        /// 密码的 md5，空串表示无密码
        /// </summary>
        string passkey = "";
        /// <summary>
        /// 签名图片文件
        /// </summary>
        public string signGraph = "";
        public Option Opt = new Option();
        public bool arAccount, arConfig, arAudit, arCalib, arChrom;
        /// <summary>
        /// 各仪器的访问权，按仪器号
        /// </summary>
        public bool[] access = new bool[12];
        /// <summary>
        /// dtLastLogin at MinValue means the user has never logged in.
        /// </summary>
        public DateTime dtCreate = DateTime.Now, dtLastModify = DateTime.Now, dtLastLogin = DateTime.MinValue;
        public UserInfo userInfo = new UserInfo();
        /// <summary>
        /// Set by LoadWi, and it gates SaveWi, so users who did not log in this run keep their file
        /// untouched.
        /// </summary>
        bool wiLoaded = false;

        public User(string name)
        {
            this.name = name;
        }

        public bool HasPass { get { return passkey != ""; } }

        public bool PassOK(string pass)
        {
            // With no password stored, only null or empty input passes; otherwise the digest of
            // the input must equal the stored string.
            return passkey == "" ? string.IsNullOrEmpty(pass) : passkey == digest(pass);
        }

        public void SetPass(string pass)
        {
            // Null or empty input clears the password instead of storing a digest.
            passkey = string.IsNullOrEmpty(pass) ? "" : digest(pass);
        }

        static string digest(string pass)
        {
            return md5.Encrypt(Encoding.UTF8.GetBytes(pass), true);
        }

        public User Clone()
        {
            // access and Opt are copied, so the account dialog can edit them freely. userInfo
            // stays shared between the clone and the original.
            User user = (User)MemberwiseClone();
            user.access = (bool[])access.Clone();
            user.Opt = Opt.Clone();
            return user;
        }

        public void Save(BinaryWriter bw)
        {
            bw.Write(name); bw.Write(descript); bw.Write(passkey); bw.Write(signGraph);
            bw.Write(arAccount); bw.Write(arConfig); bw.Write(arAudit); bw.Write(arCalib); bw.Write(arChrom);
            bw.Write(access.Length);
            for (int i = 0; i < access.Length; i++) bw.Write(access[i]);
            bw.Write(dtCreate.ToBinary()); bw.Write(dtLastModify.ToBinary()); bw.Write(dtLastLogin.ToBinary());
            Opt.Save(bw);
        }

        public void Load(BinaryReader br)
        {
            name = br.ReadString(); descript = br.ReadString(); passkey = br.ReadString(); signGraph = br.ReadString();
            arAccount = br.ReadBoolean(); arConfig = br.ReadBoolean(); arAudit = br.ReadBoolean(); arCalib = br.ReadBoolean(); arChrom = br.ReadBoolean();
            // The entry count comes from the file, with a minimum of twelve.
            access = new bool[Math.Max(12, br.ReadInt32())];
            for (int i = 0; i < access.Length; i++) access[i] = br.ReadBoolean();
            // ToBinary and FromBinary keep the DateTime Kind together with the ticks.
            dtCreate = DateTime.FromBinary(br.ReadInt64()); dtLastModify = DateTime.FromBinary(br.ReadInt64()); dtLastLogin = DateTime.FromBinary(br.ReadInt64());
            Opt.Load(br);
        }

        /// <summary>
        /// The path depends on name, so renaming a user would point it at a different file.
        /// </summary>
        string wiFile { get { return AppUtils.diData.FullName + "/" + name + ".usr"; } }

        /// <summary>
        /// 载入个人文件，每次运行只载入一次；文件损坏时提示并重新初始化
        /// </summary>
        public void LoadWi()
        {
            if (wiLoaded) return;
            // Set before loading, so a failed load is not retried during this run.
            wiLoaded = true;
            if (File.Exists(wiFile) && !BaseClamp.Load(new ReadB(userInfo.Load), wiFile,
                new string[] { ResourceStrings.AccountDlg.LoadUserInfo, ResourceStrings.AccountDlg.wiLoadError }))
                userInfo = new UserInfo();
        }

        /// <summary>
        /// 只保存本次运行中登录过（已载入个人文件）的用户
        /// </summary>
        public void SaveWi()
        {
            if (wiLoaded) BaseClamp.Save(new WriteB(userInfo.Save), wiFile);
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// 个人文件：各窗口的位置、大小等；wis[10 + 仪器号] 是仪器窗口
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Slots 0 to 9 are plain windows and 10 to 21 are instrument windows, which allows twelve
        /// instruments.
        /// </summary>
        public WiBase[] wis = new WiBase[22];

        public UserInfo()
        {
            for (int i = 0; i < wis.Length; i++)
                wis[i] = i >= 10 ? new Instrument.WiInstruWin() : new WiBase();
        }

        public void Save(BinaryWriter bw)
        {
            // There is no count prefix; Load relies on the same fixed 22 entries.
            for (int i = 0; i < wis.Length; i++) wis[i].Save(bw);
        }

        public void Load(BinaryReader br)
        {
            for (int i = 0; i < wis.Length; i++) wis[i].Load(br);
        }
    }
}
