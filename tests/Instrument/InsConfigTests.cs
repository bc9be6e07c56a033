using System.IO;
using BELRARIA.Data;
using HardCtrl;
using Xunit;

namespace Tests.Instrument
{
    public class InsConfigTests
    {
        // The program finds plug-in types through G.ass, which its start fills.
        public InsConfigTests()
        {
            BELRARIA.Common.G.Initialize();
        }

        // An .ic method keeps the info fields and each device page's data, stored by type name;
        // loading finds the plug-in type again (the CyraNex the program loaded) and reads it back.
        [Fact]
        public void MethodSavedAndLoadedBackThroughPluginType()
        {
            global::CyraNex.ChnlData cd = new global::CyraNex.ChnlData();
            cd.DefaultData();
            cd.dtFreqIndex = 3; cd.extStyle = 1; cd.cpFiles.Add("a.cp");
            InsConfig ic = new InsConfig { descript = "assay", column = "C8", comment = "note" };
            ic.datas = new CtrlData[] { cd };

            MemoryStream ms = new MemoryStream();
            ic.Save(new BinaryWriter(ms));
            ms.Position = 0;
            InsConfig back = new InsConfig();
            back.Load(new BinaryReader(ms));

            Assert.Equal(ms.Length, ms.Position);
            Assert.Equal("assay", back.descript);
            Assert.Equal("C8", back.column);
            Assert.Equal("note", back.comment);
            CtrlData d = Assert.Single(back.datas);
            global::CyraNex.ChnlData c = Assert.IsType<global::CyraNex.ChnlData>(d);
            Assert.Equal(3, c.dtFreqIndex);
            Assert.Equal(1, c.extStyle);
            Assert.Equal(new[] { "a.cp" }, c.cpFiles);
        }

        // A stored type that is not a device data class is refused.
        [Fact]
        public void NonDataTypeIsRefused()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            new InsConfig().Save(bw);
            ms.SetLength(ms.Length - 4);
            ms.Position = ms.Length;
            bw.Write(1); bw.Write("CyraNex.Channel");
            ms.Position = 0;
            Assert.ThrowsAny<System.Exception>(() => new InsConfig().Load(new BinaryReader(ms)));
        }
    }
}
