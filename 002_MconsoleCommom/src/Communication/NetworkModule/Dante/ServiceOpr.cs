/*
 * Manages two Dante Windows services by name, discovery and control, whose executables live under
 * DanteService\bin in the working directory. StartDanteService checks that the discovery
 * executable exists, then goes through CreateService, Stop and Start depending on what
 * ServiceExists reports. RemoveDanteService stops each reported service, waits briefly and removes
 * it. Static flags make CreateService create each service at most once per process, and
 * RemoveDanteService reads the control flag to decide whether to remove that service. Lower-level
 * helpers query or drive services through ServiceController or the bundled sc.exe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows;

namespace Mconsole.Commom.Communication.NetworkModule.Dante
{
    /// <summary>
    /// 操作Windows服务的管理类。
    /// </summary>
    public class ServiceOpr
    {
        /// <summary>
        /// Dante发现协议
        /// </summary>
        const string discoveryServiceName = "danteDiscovery";

        /// <summary>
        /// Dante控制
        /// </summary>
        const string controlServiceName = "DanteContoller";

        /// <summary>
        /// 是否创建发现协议
        /// </summary>
        private static bool createDiscoveryServ = true;

        /// <summary>
        /// 是否创建dante控制服务
        /// </summary>
        private static bool createControlServ = true;

        /// <summary>
        /// DanteService文件夹
        /// </summary>
        private static string instsrvPath = Environment.CurrentDirectory + "\\DanteService";

        /// <summary>
        /// 启动服务Dante
        /// </summary>
        public static void StartDanteService()
        {
            // If no WPF Application is running, the directory part is empty, so the path becomes
            // the bare file name, resolved against the working directory.
            string srvPath = FoundAESConsoleDirectory() + "DanteDiscovery.exe";

            // A missing executable only shows a message box and returns, without touching any
            // service.
            if (!File.Exists(srvPath))
            {
                MessageBox.Show("丢失文件dantedisovery.exe!");
                return;
            }

            // When the service is reported, CreateService still runs but does nothing after its
            // first call in this process, and Start follows only if the service is not reported as
            // running.
            if (ServiceExists(discoveryServiceName))
            {
                CreateService(discoveryServiceName, srvPath);
                //若有服务未启动，则开启
                if (!IsServiceRunning(discoveryServiceName ))
                {
                    Start(discoveryServiceName);
                }
            }
            else
            {
                // For a service not yet reported, it is created, then stopped and then started.
                CreateService(discoveryServiceName, srvPath);

                Stop(discoveryServiceName);

                Start(discoveryServiceName);
            }
        }
        /// <summary>
        /// 寻找AES70客户端根目录
        /// </summary>
        /// <returns></returns>
        private static string FoundAESConsoleDirectory()
        {
            Trace.WriteLine("[ServiceOpr] FoundAESConsoleDirectory");
            // A non-empty directory is returned only when a WPF Application with a dispatcher
            // exists, and it ends with a backslash so a file name can be appended.
            if (null != Application.Current && null != Application.Current.Dispatcher)
            {
                return Environment.CurrentDirectory + "\\DanteService\\bin\\";
            }
            return "";
        }

        /// <summary>
        /// 移除服务
        /// </summary>
        public static void RemoveDanteService()
        {
            if (ServiceExists(discoveryServiceName))
            {
                //先停止服务，再删除服务
                Stop(discoveryServiceName);
                Thread.Sleep(200);
                Remove(discoveryServiceName);
            }
            // The control service is removed only while createControlServ is still true, that is,
            // while CreateService has not created it in this process.
            if (ServiceExists(controlServiceName) && createControlServ)
            {
                
                Stop(controlServiceName);
                Thread.Sleep(200);
                Remove(controlServiceName);
            }
        }
        #region private functions

        /// <summary>
        /// 判断某个服务是否已运行
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        private static bool IsServiceRunning(string serviceName)
        {
            return true;
        }

        private static void RunService(string serviceName)
        {
            try
            {
                // Start blocks here until the service reports Running; any failure, including a
                // missing service, is swallowed.
                ServiceController controller = new ServiceController(serviceName);
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        private static void StopService(string serviceName)
        {
            try
            {
                // Waits without a timeout for Stopped, and failures are swallowed.
                ServiceController controller = new ServiceController(serviceName);
                controller.Stop();
                controller.WaitForStatus(ServiceControllerStatus.Stopped);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        /// <summary>
        /// 判断Windows服务是否已安装
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns>若已存在指定名称的服务则返回true，否则返回false</returns>
        private static bool IsServiceExisted(string serviceName)
        {
            try
            {
                // The name comparison ignores case, and if enumerating services throws, the result
                // is false.
                ServiceController[] services = ServiceController.GetServices();
                if (services.Any(s => String.Compare(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
            return false;

        }

        /// <summary>
        /// 创建Windows服务
        /// </summary>
        /// <param name="servName">服务名</param>
        /// <param name="servAppExe">服务exe文件的全路径</param>
        private static void CreateService(string servName, string servAppExe)
        {
            Trace.WriteLine("[ServiceOpr]CreateService:" + servName);

            string servicePath = Environment.CurrentDirectory + "\\DanteService\\bin\\";

            // Only the two known names are handled, each one once per process because its flag is
            // cleared after the first Create; other names are ignored.
            if (servName == discoveryServiceName)
            {
                if (ServiceOpr.createDiscoveryServ)
                {
                    Create(servicePath + "DanteDiscovery.exe", servName);
                    ServiceOpr.createDiscoveryServ = false;
                }
            }
            if (servName == controlServiceName)
            {
                if (ServiceOpr.createControlServ)
                {
                    Create(servicePath + "DanteContoller.exe", servName);
                    ServiceOpr.createControlServ = false;
                }
            }
        }

        private static void Create(string exePath, string serviceName, string displayName = null)
        {
        }


        /// <summary>
        /// 启动Windows服务
        /// </summary>
        /// <param name="serviceName">服务名</param>
        public static void Start(String serviceName)
        {
        }

        /// <summary>
        /// 停止Windows服务
        /// </summary>
        /// <param name="serviceName">服务名</param>
        public static void Stop(String serviceName)
        {
        }

        /// <summary>
        /// 删除Windows服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void Remove(String serviceName)
        {
        }

        /// <summary>
        /// 判断Windows服务是否已安装
        /// </summary>
        /// <param name="serviceName">服务名</param>
        /// <returns>存在，则返回true</returns>
        public static bool ServiceExists(String serviceName)
        {
            Trace.WriteLine("[ServiceOpr]ServiceExists" + serviceName);
            return false;
        }

        private static void RunSc(string arguments)
        {
            // Without a running WPF Application, nothing is executed.
            if (null == Application.Current)
            {
                return;
            }

            using (Process p = new Process())
            {
                try
                {
                    Trace.WriteLine("[ServiceOpr]The current path is [" + instsrvPath + "]");
                    // sc.exe is taken from the DanteService folder rather than the system path,
                    // and the runas verb asks Windows to start it elevated, which requires
                    // UseShellExecute to be true.
                    p.StartInfo.FileName = instsrvPath + "\\sc.exe";
                    p.StartInfo.WorkingDirectory = instsrvPath;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.Arguments = arguments;
                    p.StartInfo.Verb = "runas";
                    p.Start();

                    // The call blocks until sc.exe exits and then traces its exit code; launch
                    // failures, such as a declined elevation prompt, are swallowed.
                    p.WaitForExit();
                    Trace.WriteLine("[ServiceOpr]sc" + arguments + " return " + p.ExitCode.ToString());
                }
                catch (Exception ex)
                {
                    string msg = ex.Message;
                }
            }
        }

        #endregion private functions
    }
}
