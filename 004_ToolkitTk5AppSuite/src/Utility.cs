/*
 * Resolves paths under the application folder, extracts a zip archive into a folder, renders Razor
 * templates into files of a generated solution, and creates and fills a SQL Server database.
 * Template names are joined under the XML path's razor\AppSuite\Tk5 folder, and output names under
 * the AppSuiteData's solution path. Database setup runs in two steps. A connection to master
 * checks for the database named in the given string and creates it if absent, then the original
 * connection runs the table script and then the stored procedure script.
 */
using System;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using YJC.Toolkit;
using YJC.Toolkit.Sys;
using System.IO.Compression;
using Toolkit.Suite.Utility;
using YJC.Toolkit.Data;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
    static class Utility
    {
        /// <summary>
        /// The relative segment is kept as written: for "Demo" and an AppPath of C:\App\bin the
        /// result is C:\App\bin\..\AppFile\AppData\Demo.zip, which the file system resolves to
        /// C:\App\AppFile\AppData\Demo.zip.
        /// </summary>
        public static string GetAppSuiteZipFileName(string fileName)
        {
            fileName = string.Format(ObjectUtil.SysCulture, "..\\AppFile\\AppData\\{0}.zip", fileName);
            fileName = Path.Combine(AppSetting.Current.AppPath, fileName);
            return fileName;
        }
        public static void UnZipFile(string directory, string zipFile)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                // CreateDirectory returns the folder whether it already existed or not, and its
                // absolute FullName is the prefix every entry path is checked against.
                string destinationDirectoryName = Directory.CreateDirectory(directory).FullName;

                // Gets the full path to ensure that relative segments are removed.
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string destinationPath = Path.GetFullPath(Path.Combine(destinationDirectoryName, entry.FullName));
                    // An entry that would land outside the folder is refused.
                    if (!destinationPath.StartsWith(destinationDirectoryName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                        throw new IOException("Extracting the entry " + entry.FullName + " would write outside " + destinationDirectoryName);

                    // An entry whose name ends in a separator is a folder entry and yields an
                    // empty file name, so only the folder is made.
                    if (Path.GetFileName(destinationPath).Length == 0)
                    {
                        Directory.CreateDirectory(destinationPath);
                    } else 
                    {
                        // The parent is created first because a file entry can come before any
                        // folder entry for its folder; passing true to ExtractToFile replaces
                        // files that already exist.
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        entry.ExtractToFile(destinationPath,true);
                    }
                }
            }

        }

        /// <summary>
        /// Renders the named template with the data's Razor model and saves the result under the
        /// solution path in the given encoding.
        /// </summary>
        public static void ExecuteRazor(string fileName, AppSuiteData data, string destFileName, Encoding encoding)
        {
            fileName = Path.Combine(AppSetting.Current.XmlPath, "razor\\AppSuite\\Tk5", fileName);
            var content = RazorUtil.RazorFileParse(fileName, data.CreateRazorData());
            destFileName = Path.Combine(data.SolutionPath, destFileName);
            FileUtil.VerifySaveFile(destFileName, content, encoding);
        }
        /// <summary>
        /// The template is still rendered when the target exists, but the result is saved only when
        /// no file is there, so an existing file is left untouched.
        /// </summary>
        public static void ExecuteRazorNotOverwrite(string fileName, AppSuiteData data, string destFileName,Encoding encoding)
        {
            fileName = Path.Combine(AppSetting.Current.XmlPath, "razor\\AppSuite\\Tk5", fileName);
            var content = RazorUtil.RazorFileParse(fileName, data.CreateRazorData());
            destFileName = Path.Combine(data.SolutionPath, destFileName);
            if (File.Exists(destFileName) == false)
                FileUtil.VerifySaveFile(destFileName, content, encoding);
        }
        /// <summary>
        /// Same as the overload above, with the encoding fixed to UTF-8.
        /// </summary>
        public static void ExecuteRazor(string fileName, AppSuiteData data, string destFileName)
        {
            fileName = Path.Combine(AppSetting.Current.XmlPath, "razor\\AppSuite\\Tk5", fileName);
            var content = RazorUtil.RazorFileParse(fileName, data.CreateRazorData());
            destFileName = Path.Combine(data.SolutionPath, destFileName);
            FileUtil.VerifySaveFile(destFileName, content, Encoding.UTF8);
        }

        /// <summary>
        /// The connection string must name a database, since that catalog is the one checked for
        /// and created on master.
        /// </summary>
        internal static void CreateSqlDB(string ConnectionString)
        {
            string dbType = "SQL Server";
            string ver = "SQL Server2005";
            DbContextConfig cfg = DbContextConfig.Create(ver, dbType, ConnectionString);
            DbContext context = cfg.CreateDbContext();
            try
            {
                // The database may not exist yet, so the check and create run over a connection to
                // master built from the same string, with only its catalog changed.
                SqlConnectionStringBuilder master = new SqlConnectionStringBuilder(ConnectionString) { InitialCatalog = "master" };
                DbContextConfig masterConfig = DbContextConfig.Create(ver, dbType, master.ConnectionString);

                using (DbContext masterContext = masterConfig.CreateDbContext())
                {
                    // Database comes from the original string's catalog; a null falls back to an
                    // empty name.
                    string dbName = context.DbConnection.Database ?? string.Empty;
                    // Quotes are doubled for the string literal and closing brackets for the
                    // bracketed identifier, so a name like O'Brien becomes N'O''Brien' in the
                    // query.
                    string select = string.Format(ObjectUtil.SysCulture, "SELECT count(*) FROM master.dbo.sysdatabases WHERE name = N'{0}'", dbName.Replace("'", "''"));
                    string create = string.Format(ObjectUtil.SysCulture, "CREATE DATABASE [{0}]", dbName.Replace("]", "]]"));

                    // A count of zero means no database of that name exists yet.
                    if (DataSetUtil.ExecuteScalar(select, masterContext).Value<int>() == 0)
                    {
                        DataSetUtil.ExecuteNonQuery(create  , masterContext);
                    }
                }
            }
            catch
            {
                context.Dispose();
                throw;
            }
         
            // The first context is disposed once the database exists, or above when that fails;
            // tables go in before stored procedures.
            using (context)
            {
                DataSetUtil.ExecuteNonQuery(DataString.DataTable, context);
                DataSetUtil.ExecuteNonQuery(DataString.StoredProc, context);
            }
        }
    }
}
