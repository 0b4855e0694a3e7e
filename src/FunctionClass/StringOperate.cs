/*
 * Static helpers for path strings and files: they add trailing separators, resolve relative names
 * against a directory from DataCenter, create and empty directories, and delete, move and copy
 * files. They also hash file contents, read a file's leading byte-order mark, and re-encode text
 * as UTF-8, either in place or into a temp copy. Many methods return null or false on missing
 * input and swallow exceptions instead of throwing. DeleteFile resolves relative names through
 * GetRootPath and then GetAbsolutePath, and ClearDir and ClearOnlyFile delete every file through
 * DeleteFile.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace elvelia.FunctionClass
{
    class StringOperate
    {
        /// <summary>
        /// 检查[添加\\]
        /// </summary>
        /// <param name="sdir"></param>
        /// <returns></returns>
        static public String CheckSlash(String sdir)
        {
            // Null or empty input yields null rather than a bare separator; GetDirParent treats
            // that null as failure.
            if (sdir == null || sdir.Length < 1) return null;
            // Only the platform separator is tested, so on Windows "C:\a" becomes "C:\a\" and a
            // path already ending in '\' is returned as is.
            if (sdir[sdir.Length - 1] != Path.DirectorySeparatorChar)
                sdir += Path.DirectorySeparatorChar;
            return sdir;
        }
        /// <summary>
        /// 检查/作后缀
        /// </summary>
        /// <param name="sdir"></param>
        /// <returns></returns>
        static public String CheckForeSlash(String sdir)
        {
            if (sdir == null || sdir.Length < 1) return null;
            // Forward-slash counterpart of CheckSlash: "a/b" becomes "a/b/", while "a/b/" is
            // returned unchanged.
            if (('/' != sdir[sdir.Length - 1])) sdir += '/';
            return sdir;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sval"></param>
        /// <param name="sExtra"></param>
        /// <param name="bmode">0 尾部;1 首尾</param>
        /// <returns></returns>
        static public String CombString(String sval, String sExtra, byte bmode)
        {
            // bmode 0 appends sExtra and 1 wraps sval on both sides, e.g. ("x", "*", 1) gives
            // "*x*". Mode 2 and any other value return sval unchanged.
            switch (bmode)
            {
                case 0: sval += sExtra;
                    break;
                case 1: sval = sExtra + sval + sExtra;
                    break;
                case 2: break;
            }
            return sval;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sval"></param>
        /// <param name="sExtra"></param>
        /// <param name="bmode">0 尾部;1 首尾</param>
        /// <returns></returns>
        static public String CombString(ref String sval, String[] sExtra, byte bmode)
        {
            // A null array returns the input untouched. Because sval is passed by ref, the
            // caller's variable also receives the combined result.
            if (sExtra == null) return sval;
            // Elements are applied in order, so with bmode 1 and {"[", "<"} the value "a" becomes
            // "[a[" and then "<[a[<".
            foreach (String sx in sExtra)
                sval = CombString(sval, sx, bmode);
            return sval;
        }
        /// <summary>
        /// 获取目录的前两层
        /// </summary>
        /// <param name="sdir"></param>
        /// <returns></returns>
        static public String GetDirParent(String sdir)
        {
            // The slashed copy is kept so the loop below can fall back to it.
            String sdir2 = CheckSlash(sdir);
            if (sdir2 == null) return null;
            //parent
            //存储返回的值
            String sretVal = sdir2;
            String sTemp = sretVal;
            for (int i = 0; i < 2; i++)
            {
                // At a root, GetParent returns null and ToString throws, so the catch resets sTemp
                // to the slashed input; "C:\" therefore comes back as "C:\".
                try { sTemp = Directory.GetParent(sTemp).ToString(); }
                catch { sTemp = sdir2; }
            }
            sretVal = sTemp;
            // GetParent returns paths without a trailing separator, so one is added again for
            // callers.
            return CheckSlash(sretVal);
        }
        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="sdir">指定目录</param>
        /// <param name="bmode">0 去掉只读属性;1 清空</param>
        /// <returns></returns>
        static public bool CreateDir(String sdir, byte bmode)
        {
            if (sdir == null || sdir.Length < 1) return false;
            // bmode 0 creates a missing directory, or strips attributes from an existing one.
            // bmode 1 creates it, or empties an existing one. Any other value does nothing and
            // still returns true.
            switch (bmode)
            {
                case 0:
                    {
                        if (!Directory.Exists(sdir))
                        {
                            // A failed create is the only false result after the empty-input
                            // check; the outcomes of SetReadOnlyFalse and ClearDir are ignored.
                            try { Directory.CreateDirectory(sdir); }
                            catch { return false; }
                        }
                        else
                        {
                            SetReadOnlyFalse(sdir);
                        }
                        break;
                    }
                case 1:
                    {
                        if (!Directory.Exists(sdir))
                        {
                            try { Directory.CreateDirectory(sdir); }
                            catch { return false; }
                        }
                        else
                        {
                            // bmode is 1 on this path, so ClearDir removes both the files and the
                            // subdirectories.
                            ClearDir(sdir, bmode);
                        }
                        break;
                    }
            }
            return true;
        }

        //清除文件的只读等属性
        private static void SetReadOnlyFalse(String sdir)
        {
            // Setting Attributes to 0 clears flags such as ReadOnly and Hidden on the directory
            // and its immediate children only, since GetFileSystemInfos is not recursive. The
            // first exception ends the loop silently.
            try
            {
                DirectoryInfo dirs = new DirectoryInfo(sdir);
                dirs.Attributes = 0;
                FileSystemInfo[] f = dirs.GetFileSystemInfos();
                foreach (FileSystemInfo fs in f)
                    fs.Attributes = 0;
            }
            catch { return; }
        }

        /// <summary>
        /// 清空目录
        /// </summary>
        /// <param name="sdir"></param>
        /// <param name="bmode">1 文件和目录都清除</param>
        /// <returns></returns>
        static public bool ClearDir(String sdir, byte bmode)
        {
            if (sdir == null || sdir.Length < 1) return false;
            if (!Directory.Exists(sdir)) return false;
            // Only mode 1 deletes anything; other values return true with nothing changed.
            switch (bmode)
            {
                case 1:
                    {
                        // File deletions go through DeleteFile and subdirectory deletions swallow
                        // errors, so true here does not guarantee the directory ended up empty.
                        String[] sFiles = Directory.GetFiles(sdir);
                        foreach (String sx in sFiles)
                            DeleteFile(sx);
                        String[] sChild = Directory.GetDirectories(sdir);
                        foreach (String sx in sChild)
                        {
                            try { Directory.Delete(sx, true); }
                            catch { }
                        }
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// 只删除文件，不删除目录
        /// </summary>
        /// <param name="sdir"></param>
        /// <returns></returns>
        static public bool ClearOnlyFile(String sdir)
        {
            if (sdir == null || sdir.Length < 1) return false;
            if (!Directory.Exists(sdir)) return false;

            // Only top-level files are removed and subdirectories stay. The method returns true
            // even if some deletions fail.
            String[] sFiles = Directory.GetFiles(sdir);
            foreach (String sx in sFiles)
                DeleteFile(sx);
            return true;
        }
        /// <summary>
        /// 拿到指定文件完整的路径
        /// </summary>
        /// <param name="sfile">此文件</param>
        /// <param name="sdir">当前目录</param>
        /// <returns></returns>
        static public String GetAbsolutePath(String sfile, String sdir)
        {
            if (sfile == null || sfile.Length < 1) return null;
            // Rooted paths pass through unchanged. Otherwise sdir is slashed and prefixed:
            // ("a.txt", "C:\d") gives "C:\d\a.txt". A null or empty sdir makes CheckSlash return
            // null, which String.Format renders as empty, leaving the bare relative name.
            if (!Path.IsPathRooted(sfile))
            {
                sdir = CheckSlash(sdir);
                return String.Format("{0}{1}", sdir, sfile);
            }
            return sfile;
        }
        /// <summary>
        /// 拿到指定文件完整的路径
        /// </summary>
        /// <param name="sfile">此文件</param>
        /// <returns></returns>
        static public String GetAbsolutePath(String sfile)
        {
            if (sfile == null || sfile.Length < 1) return null;
            if (!Path.IsPathRooted(sfile))
            {
                // No separator is inserted here, so the result is a valid path only if the value
                // returned by GetAbsDir already ends with one.
                String sdir = DataCenter.GetAbsDir();
                return String.Format("{0}{1}", sdir, sfile);
            }
            return sfile;
        }
        /// <summary>
        /// 强制转换成utf8
        /// </summary>
        /// <param name="sfile"></param>
        /// <param name="sname"></param>
        /// <returns></returns>
        static public String ToUtf8Change(String sfile, String sname)
        {
            if (!File.Exists(sfile)) return null;
            String ks = Path.GetExtension(sfile);
            // With no name given, the MD5 hex of the source content becomes the temp file name,
            // and the source extension is kept.
            if (sname == null || sname.Length < 1) sname = GetMd5Value(sfile, false);
            String sw = DataCenter.GetRunTemp() + sname + ks;
            RichTextBox swx = new RichTextBox();
            try
            {
                // The RichTextBox only decodes the file as plain text; FileShare.ReadWrite allows
                // reading a file that another process has open for writing.
                using (FileStream stream = new FileStream(sfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    swx.LoadFile(stream, RichTextBoxStreamType.PlainText);
                // Encoding.UTF8 makes WriteAllText emit a UTF-8 byte-order mark.
                File.WriteAllText(sw, swx.Text, Encoding.UTF8);
                swx.Dispose();
            }
            catch { }
            // The target path is returned even when loading or writing threw, so the returned path
            // alone does not show whether conversion succeeded.
            return sw;
        }

        /// <summary>
        /// 计算md5值
        /// </summary>
        /// <param name="sfile">path</param>
        /// <param name="bleng">true,length;false</param>
        /// <returns></returns>
        static public String GetMd5Value(String sfile, bool bleng)
        {
            if (!File.Exists(sfile)) return null;
            try
            {
                // When bleng is true, no hash is computed; the decimal byte length is returned
                // instead, e.g. "1024".
                if (bleng)
                {
                    FileInfo fi = new FileInfo(sfile);
                    return fi.Length.ToString();
                }
                using (Stream sw = File.OpenRead(sfile))
                {
                    MD5 md5 = MD5.Create();
                    Byte[] md5Buffer = md5.ComputeHash(sw);
                    StringBuilder sBuilder = new StringBuilder();
                    // Each digest byte becomes two lowercase hex digits, giving 32 characters for
                    // MD5's 16 bytes.
                    for (Int32 i = 0; i < md5Buffer.Length; i++) sBuilder.Append(md5Buffer[i].ToString("x2"));
                    sw.Close();
                    return sBuilder.ToString();
                }
            }
            catch (Exception sg)
            {
                // Errors are reported in a message box and the method then returns null.
                MessageBox.Show(sg.Message);
            }
            return null;
        }

        /// <summary>
        /// 计算文件MD5值
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        static public String GetMd5Value(Stream stream)
        {
            // The hash covers the stream from its current position to its end. The stream is
            // neither rewound nor closed, so the caller keeps ownership of it.
            if (stream == null) return null;
            try
            {
                MD5 md5 = MD5.Create();
                Byte[] md5Buffer = md5.ComputeHash(stream);
                StringBuilder sBuilder = new StringBuilder();
                for (Int32 i = 0; i < md5Buffer.Length; i++) sBuilder.Append(md5Buffer[i].ToString("x2"));
                return sBuilder.ToString();
            }
            catch (Exception sw)
            {
                MessageBox.Show(sw.Message);
            }
            return null;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="sfile"></param>
        /// <returns></returns>
        static public bool DeleteFile(String sfile)
        {
            //绝对路径
            sfile = GetRootPath(sfile);
            // A file that does not exist counts as deleted; false comes only from File.Delete
            // throwing.
            if (!File.Exists(sfile)) return true;
            try { File.Delete(sfile); }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// !get utf8 text
        /// </summary>
        /// <param name="sfile"></param>
        /// <returns></returns>
        static public String GetUtf8Text(String sfile)
        {
            if (!File.Exists(sfile)) return null;
            using (FileStream fs = new FileStream(sfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // An empty file returns "" before buffer[0] is read, which would otherwise throw.
                if (fs.Length < 1) return string.Empty;
                Byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                // Only the first byte chooses the decoder. 0xFF selects UTF-16 LE, 0xFE UTF-16 BE
                // and 0xEF UTF-8; anything else uses Encoding.Default. GetString keeps the
                // byte-order mark, so decoded text starts with U+FEFF.
                switch (buffer[0])
                {
                    case 0xFF: return Encoding.Unicode.GetString(buffer);
                    case 0xFE: return Encoding.BigEndianUnicode.GetString(buffer);
                    case 0xEF: return Encoding.UTF8.GetString(buffer);
                    default: return Encoding.Default.GetString(buffer);
                }
            }
        }

        /// <summary>
        /// 自动转换文件到utf8(不做文件判断)
        /// </summary>
        /// <param name="sfile"></param>
        /// <returns></returns>
        static public String GetUtf8File(String sfile)
        {
            if (!File.Exists(sfile)) return null;
            String sm = DataCenter.GetRunTemp();
            try
            {
                // ReadAllText still honours a byte-order mark if one is present, and falls back to
                // Encoding.Default only when there is none. The file is then overwritten in place
                // as UTF-8 with a byte-order mark.
                String t = File.ReadAllText(sfile, Encoding.Default);
                File.WriteAllText(sfile, t, Encoding.UTF8);
                // Success and failure both return the same path.
                return sfile;
            }
            catch { return sfile; }
        }

        /// <summary>
        /// 获取编码方式
        /// </summary>
        /// <param name="sfile"></param>
        /// <param name="imode">存储采用的编码方式</param>
        /// <returns></returns>
        static public String GetEncodeFile(String sfile, ref int imode)
        {
            if (!File.Exists(sfile)) return null;
            //获取编码方式
            try
            {
                using (FileStream fs = new FileStream(sfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (fs.Length < 1) return string.Empty;
                    Byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    // Mappings: FF FE sets 16, FE FF sets 2, EF BB BF sets 0, and any other first
                    // byte sets 32. A matching first byte with wrong follow-up bytes leaves imode
                    // at the caller's value.
                    switch (buffer[0])
                    {
                        case 0xFF:
                            // A one-byte file starting with FF, FE or EF throws IndexOutOfRange
                            // here. The catch then returns sfile with imode unchanged.
                            if (buffer[1] == 0xFE) { imode = 16; }
                            break;
                        case 0xFE:
                            if (buffer[1] == 0xFF) imode = 2;
                            break;
                        case 0xEF:
                            {
                                if (buffer[1] == 0xBB && buffer[2] == 0xBF)
                                    imode = 0;
                            }
                            break;
                        default:
                            imode = 32;
                            break;
                    }
                }
                return sfile;
            }
            catch { return sfile; }
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <returns></returns>
        static public bool FileMove(String sold, String snew)
        {
            if (!File.Exists(sold)) return false;
            // File.Move throws when snew already exists, so an existing destination also yields
            // false.
            try { File.Move(sold, snew); return true; }
            catch { return false; }
        }
        static public bool FileCopy(String sold, String snew)
        {
            if (!File.Exists(sold)) return false;
            // Passing true overwrites an existing destination.
            try { File.Copy(sold, snew, true); return true; }
            catch { return false; }
        }
        /// <summary>
        /// 同步异步设置
        /// </summary>
        /// <param name="smdoe">异步值，用于设置</param>
        /// <returns></returns>
        static public String GetSynAsyn(String smdoe)
        {
            // The name is appended directly, so GetRunDir must end with a separator.
            String sfile = DataCenter.GetRunDir() + "SA.txt";
            if (!File.Exists(sfile))
            {
                // A missing file is created empty; reading it then gives "".
                using (StreamWriter fs = File.CreateText(sfile))
                    fs.Write("");
                // For a read request on a newly created file, "" is returned at once.
                if (smdoe == "0") return string.Empty;
            }
            // "0" reads the first line of the file, trimmed, and gives null for an empty file. Any
            // other value overwrites the file with that value and returns null.
            switch (smdoe)
            {
                case "0":
                    {
                        String sretVal = null;
                        using (StreamReader fs = File.OpenText(sfile))
                        {
                            sretVal = fs.ReadLine();
                            if (sretVal != null) sretVal = sretVal.Trim();
                        }
                        return sretVal;
                    }
                default:
                    {
                        File.WriteAllText(sfile, smdoe, Encoding.UTF8);
                        return null;
                    }
            }
        }

        /// <summary>
        /// 拿到文件的绝对路径
        /// </summary>
        /// <param name="sfile">要拿的文件的名称</param>
        /// <returns></returns>
        static public String GetRootPath(String sfile)
        {
            // Relative names resolve through GetAbsDir. If an exception is thrown, it is reported
            // through ShowDig and the name is returned unchanged.
            try { if (!Path.IsPathRooted(sfile)) sfile = GetAbsolutePath(sfile); }
            catch (Exception sb)
            {
                DataCenter.ShowDig(null, sfile + ":" + sb.Message, 2,
                    1, null);
            }
            return sfile;
        }
    }
}
