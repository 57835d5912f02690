using DwrUtility;
using System;
using System.IO;
using Tool.Common;

namespace Tool.DataAccess
{
    /// <summary>
    /// 配置存储（JSON，位于程序目录的Setting下）
    /// </summary>
    internal class BaseDa<T> where T : class, new()
    {
        /// <summary>
        /// One file per model type, named by the type's short name, so two types with the same name
        /// in different namespaces share one file.
        /// </summary>
        protected static string Path => Env.AppDir + Wa.Jj + "/" + typeof(T).Name + ".json";

        /// <summary>
        /// Any exception while serializing or writing is swallowed and reported only as false.
        /// </summary>
        internal bool Save(T model)
        {
            try
            {
                File.WriteAllText(Path.CreateDirByFilePath(), model.ToSerialize());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    internal class SettingDa<T> : BaseDa<T> where T : class, new()
    {
        /// <summary>
        /// The stored model, or the defaults.
        /// </summary>
        internal T Get() => (File.Exists(Path) ? File.ReadAllText(Path).ToDeserialize<T>() : null) ?? new T();
    }
}
