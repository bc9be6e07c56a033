/*
 * Holds an instrument configuration made of eight text fields and an array of CtrlData items, and
 * writes or reads it through a BinaryWriter or BinaryReader in one fixed field order. Each item is
 * stored as its type name, then whatever that item's own Save writes. Load turns the name back
 * into a type by searching each assembly in G.ass. If none has it, Load takes the text before the
 * first dot as a DLL name, loads that file from the startup folder into G.ass, and searches again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using BELRARIA.Common;
using HardCtrl;

namespace BELRARIA.Data
{
    public class InsConfig
    {
        public string descript = "";
        public string column = "C18";
        public string mobile = "";
        public string flowRate = "";
        public string pressure = "";
        public string detector = "";
        public string temperatute = "";
        public string comment = "";

        public CtrlData[] datas = new CtrlData[0];

        public void Save(BinaryWriter bw)
        {
            bw.Write(descript);
            bw.Write(column);
            bw.Write(mobile);
            bw.Write(flowRate);
            bw.Write(pressure);
            bw.Write(detector);
            bw.Write(temperatute);
            bw.Write(comment);

            // The count comes before the items so Load can size the array. Each item's ToString
            // text is written first and must be a type name that Load can resolve.
            bw.Write(datas.Length);
            for (int i = 0; i < datas.Length; i++)
            {
                string s = datas[i].ToString();
                bw.Write(s);
                datas[i].Save(bw);
            }
        }

        public void Load(BinaryReader br)
        {
            descript = br.ReadString();
            column = br.ReadString();
            mobile = br.ReadString();
            flowRate = br.ReadString();
            pressure = br.ReadString();
            detector = br.ReadString();
            temperatute = br.ReadString();
            comment = br.ReadString();

            int n = br.ReadInt32();
            Array.Resize(ref datas, n);
            for (int i = 0; i < n; i++)
            {
                string s = br.ReadString();
                CtrlData cd = null;
                Assembly ass;
                Type ty;
                // The loop ends only when a type is found. A name that is first missed makes Load
                // append its DLL to G.ass, and a second miss for the same DLL throws, because that
                // name is then already in G.ass.
                while (true)
                {
                    ass = null;
                    ty = null;
                    for (int j = 0; j < G.ass.Length; j++)
                        if ((ty = (ass = G.ass[j]).GetType(s)) != null)
                            break;
                    if (ty != null) break;

                    // For a type named "Abc.Def.Item" the DLL name is "Abc". Names that are empty,
                    // contain invalid file-name characters or contain a path part are rejected.
                    string dllName = s.Remove(s.IndexOf('.'));
                    if (dllName.Length == 0 ||
                        dllName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ||
                        dllName != Path.GetFileName(dllName)) throw new Exception(
                        "InsConfig.Load");
                    bool b = false;
                    for (int j = 0; j < G.ass.Length; j++)
                        if (G.ass[j].GetName().Name == dllName)
                        {
                            b = true;
                            break;
                        }
                    if (b) throw new Exception(
                        "InsConfig.Load");

                    string dllFileName = Application.StartupPath + "\\" + dllName + ".dll";
                    if (!File.Exists(dllFileName)) throw new Exception(
                        "InsConfig.Load");
                    g.Append<System.Reflection.Assembly>(ref G.ass, Assembly.LoadFile(dllFileName)); 
                }
                // The type must derive from CtrlData before it is created by name from the
                // assembly it was found in. cd.Load then reads that item's own bytes, which must
                // match what its Save wrote.
                if (!typeof(CtrlData).IsAssignableFrom(ty)) throw new Exception(
                    "InsConfig.Load");
                cd = (CtrlData)ass.CreateInstance(s);
                cd.Load(br);
                datas[i] = cd;
            }
        }
    }
}
