// 协议日志的配置文件（与程序同目录）
[assembly: log4net.Config.XmlConfigurator(ConfigFile = "DalroLor.log4net.config", Watch = false)]
