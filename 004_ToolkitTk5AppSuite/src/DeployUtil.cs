/*
 * Unpacks one deployment zip into a folder under the system temp path and copies its Web, Lib and,
 * optionally, Source subfolders into the solution tree. It can also run the .sql scripts from its
 * Db subfolder against a SQL Server database, and it removes the temp folder at the end. Deploy is
 * the entry used for each ticked module, while DeployDb runs only the database part of a package.
 */
using System;
using System.Text;
using System.IO;
using YJC.Toolkit.Data;
using Toolkit.Suite;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
    public class DeployUtil
    {
        /// <summary>
        /// Names the temp folder after the zip's file name cut at the first dot. For example,
        /// C:\pkg\Demo.v1.zip gives &lt;temp&gt;\Demo, so archives whose names match up to their
        /// first dot unpack into the same folder.
        /// </summary>
        static string GetTempPath(string fileName)
        {
            var parent = Path.GetTempPath();
            var fileTitle = Path.GetFileName(fileName);
            var pos = fileTitle.IndexOf('.');
            if (pos != -1)
                fileTitle = fileTitle.Substring(0, pos);
            return Path.Combine(parent, fileTitle);
        }

        
        /// <summary>
        /// Maps the database type to a dialect and provider name and opens one context shared by
        /// all scripts. Each .sql file is read as UTF-8 and executed as a single non-query, in the
        /// order Directory.GetFiles returns them.
        /// </summary>
        static void ExecuteSql(DatabaseType type, string connStr, string path)
        {
            string dialect = null;
            string providerName=null;
            switch (type)
            {
                case DatabaseType.SqlServer:
                    dialect = "SQL Server2005"; providerName = "SQL Server"; break;
                case DatabaseType.Oracle:
                    dialect = "Oracle"; providerName = "Oracle"; break;
            }
            var dbConfig = DbContextConfig.Create(dialect, providerName, connStr);
            using (var dbContext = dbConfig.CreateDbContext())
            {
                //循环读取所有数据库脚本
                var files = Directory.GetFiles(path, "*.sql");
                foreach (var item in files)
                {
                    var sqlString = File.ReadAllText(item,Encoding.UTF8);
                    DataSetUtil.ExecuteNonQuery(sqlString, dbContext);
                }
            }
        }

        static string UnzipFile(string fileName)
        {
            var newFilePath = GetTempPath(fileName);

            //解压，并指定解压到的文件夹
            Utility.UnZipFile(newFilePath, fileName);
            return newFilePath;
        }
        /// <summary>
        /// Web goes to the solution path, Lib goes to the shared _lib folder under the base path,
        /// and Source goes to base path plus solution name only when IncludeSource is set. The
        /// unzipped folder is returned so the caller can run scripts from it and then remove it.
        /// </summary>
        static string DeployFiles(string fileName,DeploySuiteData deployData)
        {
            var newFilePath = UnzipFile(fileName);
            var destPath = deployData.Source.SolutionPath;
            DeepCopy(Path.Combine(newFilePath, "Web"), destPath);
            var libPath=Path.Combine(deployData.Source.BasePath, "_lib");
            DeepCopy(Path.Combine(newFilePath, "Lib"), libPath);
            if (deployData.IncludeSource)
            {
                DeepCopy(Path.Combine(newFilePath, "Source"), deployData.BaseSolutionPath);
            }
            return newFilePath;
        }

        public static void DeployDb(string fileName, string connectionString)
        {
            //解压，并指定解压到的文件夹
            var newFilePath = UnzipFile(fileName);
            // Scripts are executed with the SQL Server dialect and provider.
            ExecuteSql(DatabaseType.SqlServer, connectionString, Path.Combine(newFilePath, "Db"));
            Directory.Delete(newFilePath,true);
        }

        internal static void Deploy(DeploySuiteData deployData, string sourceFile)
        {
            string tempPath = DeployFiles(sourceFile, deployData);
            // Database scripts run only after the files have been copied, and only when GenerateDb
            // is set; the temp folder is then deleted recursively.
            if (deployData.GenerateDb)
                ExecuteSql(DatabaseType.SqlServer, deployData.ConnectionString, Path.Combine(tempPath, "Db"));
            Directory.Delete(tempPath, true);
        }

        /// <summary>
        /// Copies files and subfolders recursively, overwriting files of the same name in the
        /// destination. Destination files that have no counterpart in the source are left in place.
        /// </summary>
        public static void DeepCopy(string sourcePath, string destPath)
        {
            //如果目录不存在则创建该目录
            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }
            // A missing source folder is created empty, so a package without, say, a Lib folder
            // copies nothing rather than making Directory.GetFiles throw.
            if (!Directory.Exists(sourcePath))
            {
                Directory.CreateDirectory(sourcePath);
            }
            //遍历文件
            string[] files = Directory.GetFiles(sourcePath);

            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                //拷贝文件
                File.Copy(file, Path.Combine(destPath, name), true);
            }

            //遍历文件夹
            string[] dirs = Directory.GetDirectories(sourcePath);
            foreach (string dir in dirs)
            {
                // Takes the folder's own name from the full path GetDirectories returns, whichever
                // separator the system uses.
                string name = Path.GetFileName(dir);
                // Each subfolder is mirrored under the same name in the destination, descending to
                // any depth.
                DeepCopy(dir, Path.Combine(destPath, name));
            }
        }

        
    }
}
