/*
 * Static helpers compute a scaled absorbance from two intensities, slice and join byte arrays, and
 * turn bytes into hex text. readConfig fills a Map, an ordered list of KeyValue pairs read by
 * position or by key, from the key=value lines of a text file. GraphLineData holds one ZedGraph
 * curve's points together with its name, color and symbol.
 */
using System;

using System.Collections.Generic;


using System.IO;
using ZedGraph;
using System.Drawing;



namespace GeneralCtrls
{
    public class CommUtil
    {
        /// <summary>
        /// 计算吸光度(×1000) A=-log10(i0/i1)*1000
        /// </summary>
        public static float getUV(float i1, float i0)
        {
            // A non-positive i1 returns 0 before the division. For example, i0=10 and i1=100 give
            // -log10(0.1)*1000 = 1000, and equal intensities give 0.
            if (i1 <= 0)
                return 0;
            float abs = (float)-Math.Log10(i0 / i1)*1000;
            return abs;
        }

        /// <summary>
        /// 截取指定数组
        /// </summary>
        public static byte[] sub(byte[] array, int startIndex, int length)
        {
            byte[] buf = new byte[length];
            Array.Copy(array, startIndex, buf, 0, length);
            return buf;
        }

        /// <summary>
        /// 追加数组
        /// </summary>
        public static byte[] append(byte[] array, byte[] add)
        {
            int originLeng = array.Length;
            // Array.Resize makes a new array, so the caller's array stays as it was and only the
            // returned one holds both parts: {1,2} plus {3} gives {1,2,3}.
            Array.Resize(ref array, array.Length + add.Length);
            Array.Copy(add, 0, array, originLeng, add.Length);
            return array;
        }

        public static string getBytesToX2Str(byte[] validByte,bool space)
        {
            string str = "";
            string spstr = "";
            if (space)
                spstr = " ";

            foreach (byte b in validByte)
            {
                // Each byte becomes two uppercase hex digits. With space set, the space also
                // follows the last byte, so {0x0A,0xFF} gives "0A FF ", and without it "0AFF".
                // Empty input gives "".
                str = str + b.ToString("X2") +spstr ;
            }

            return str;
        }

        public static Map readConfig(string fileName)
        {
            FileStream fs = new FileStream(fileName, FileMode.Open);
            StreamReader bs = new StreamReader(fs);
            Map map = new Map();
            String line = bs.ReadLine();
            while (line != null)
            {
                if (line == null || line.Equals("") || line.StartsWith("//") || line.StartsWith("["))
                {
                    line = bs.ReadLine();
                    continue;
                }
                // The key is the text before the first '=' and the value runs to the next '='.
                // Nothing is trimmed, and a line without '=' throws at strArray[1].
                string[] strArray = line.Split(new char[] { '=' });
                // Repeated keys are all kept, and getValue(string) returns the first.
                map.add(strArray[0], strArray[1]);
                line = bs.ReadLine();
            }
            fs.Close();
            bs.Close();
            return map;
        }


    }
    /*
    类似java中的map
    */
    public class Map
    {
        public List<KeyValue> keyValues;
        public Map()
        {
            keyValues = new List<KeyValue>();
        }

        public void add(string key, Object value)
        {
            KeyValue kv = new KeyValue(key, value);
            keyValues.Add(kv);
        }
        public string getKey(int id)
        {
            return keyValues[id].key;
        }
        public Object getValue(int id)
        {
            return keyValues[id].value;
        }

        public Object getValue(string key)
        {
            // Searches in insertion order, returns the first exact match, or null if the key is
            // absent.
            foreach (KeyValue kv in keyValues)
            {
                if (kv.key.Equals(key))
                {
                    return kv.value;
                }
            }
            return null;
        }
    }

    public class KeyValue
    {
        public string key { get; set; }
        public Object value { get; set; }
        public KeyValue(string key, Object value)
        {
            this.key = key;
            this.value = value;
        }
        public KeyValue() { }
    }

    public class GraphLineData
    {
        public PointPairList list = new PointPairList();
        public string name = "";
        public Color color = Color.Black;
        public SymbolType symbolType = SymbolType.UserDefined;
    }

    
}
