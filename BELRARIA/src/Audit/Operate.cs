/*
 * Operation and target codes stored one byte each in audit records; member order fixes each stored
 * value.
 */
namespace BELRARIA.Audit
{
    /// <summary>
    /// 审计记录的操作，日志中存为一个字节
    /// </summary>
    public enum Operate : byte
    {
        wOpen, wClose, User, Config, NewFile, OpenFile, OpenFile2, SaveFile, SaveFile2, Edit, Print, Inject, Stop, Abort
    }

    /// <summary>
    /// 审计记录的对象，日志中存为一个字节
    /// </summary>
    public enum Target : byte
    {
        System, Instru, CalGnl, Chrom
    }
}
