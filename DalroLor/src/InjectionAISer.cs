/*
 * Injection type that adds a wash count, set to 1 by the default constructor.
 */
using HardCtrl;

namespace DalroLor
{
    public class InjectionAISer : Injection
    {
        public int washNum;
        public InjectionAISer()
        {
            washNum = 1;
        }
        public InjectionAISer(Injection injection)
        {
            LoadFrom(injection);
        }
    }
}
