/*
 * Defines plain data holders for gas path, general and temperature settings, with no validation.
 * DataGC08 reads and writes their fields.
 */
using System.Collections.Generic;

namespace DalroLor
{
    public class EpcData
    {
        //电子气路名称
        public string nameCn;
        public string nameEn;

        //是否控制？
        public bool ctrl;
        public byte mode;

        public EpcParam epcParam;

        //设置为默认值
        public void DefaultEpcParam()
        {
            // An existing epcParam object is reused, so any code holding it sees the reset.
            // epcMode is copied from this entry's mode, the other values are zeroed and progs is
            // replaced with an empty list.
            if (epcParam == null)
                epcParam = new EpcParam();

            epcParam.epcMode = mode;
            epcParam.gas = 0;
            epcParam.initMin = 0;
            epcParam.mode = 0;
            epcParam.value = 0;
            epcParam.progs = new List<EpcProg>();
        }
    }

    public class ParamData
    {
        public byte fileNo;

        public List<HardVersion> hardList;

        public float injTime;
    }

    public class TempParamData
    {
        //温度控制器序号, 暂不可用,指定为0
        public byte ctrl;
        //温度设定值
        public float tempSet;
        //温度保护值
        public float tempProtect;
        //温度测量值
        //注意, 该属性并不属于参数
        public float temp;
        //温度是否受控
        public bool tempCtrl;
    }
}
