/*
 * Reads, edits and writes a binary skin file for a login window: a fixed header, an encoded
 * password, Base64Util-encoded JSON of component positions, sizes and colours, then thirty
 * gzip-compressed images, each preceded by its length. SkinConfigManager keeps the current
 * SkinConfig and two dictionaries keyed by image name without extension: Bitmaps for display and
 * raw bytes for saving. Images come either from a skin file through LoadFromStream or from a
 * folder through LoadImages. SaveToFile writes the raw bytes back in the same fixed order that
 * LoadFromStream expects, and writes nothing until a password is set with SetPassword.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Common;
using LitJson;

namespace SkinEditor
{
    class SkinConfigManager
    {
        public static Size webBrowserSize = new Size(360,240);
        /// <summary>
        /// Written as UTF8 bytes at the start of every skin file; its 8 characters are ASCII, so
        /// SkinFileHeader.Length also equals the byte count that readers pass to ReadBytes.
        /// </summary>
        public const string SkinFileHeader = "SkinFile";
        public static SkinConfigManager instance = new SkinConfigManager();

        /// <summary>
        /// Fixed list of 30 image slots whose order is the order images are stored in a skin file,
        /// so reordering or inserting entries breaks reading of files saved earlier. Dictionary
        /// keys drop the .jpg extension, so "关闭_1.jpg" is stored under "关闭_1".
        /// </summary>
        static string[] s_ImageNames = new[]
        {
            "底图.jpg",
            "功能A_1.jpg",
            "功能A_2.jpg",
            "功能A_3.jpg",
            "功能B_1.jpg",
            "功能B_2.jpg",
            "功能B_3.jpg",
            "功能C_1.jpg",
            "功能C_2.jpg",
            "功能C_3.jpg",
            "功能D_1.jpg",
            "功能D_2.jpg",
            "功能D_3.jpg",
            "功能E_1.jpg",
            "功能E_2.jpg",
            "功能E_3.jpg",
            "关闭_1.jpg",
            "关闭_2.jpg",
            "关闭_3.jpg",
            "启动_1.jpg",
            "启动_2.jpg",
            "启动_3.jpg",
            "启动_4.jpg",
            "演示.jpg",
            "最小化_1.jpg",
            "最小化_2.jpg",
            "最小化_3.jpg",
            "版本_1.jpg",
            "版本_2.jpg",
            "版本_3.jpg",
        };
        //组件名列表,预计需要初始化的
        string[] m_ComponentNames = new[]{"buttonClose","buttonMinSize","buttonFunc1","buttonFunc2","buttonFunc3","buttonFunc4","buttonFunc5","treeViewServer","buttonLogin","progressBar",
            "labelStatu","labelStatuNet","labelVersion","buttonBack","webBrowser","labelGame","buttonGame1","buttonGame2","buttonGame3","buttonGame4",};
        /// <summary>
        /// Replaced wholesale by Reset and by LoadFromStream, so objects returned earlier by
        /// GetConfig or GetComponentData stop being the live data after either call.
        /// </summary>
        private SkinConfig m_SkinConfig;
        /// <summary>
        /// Only set through SetPassword; loading a file skips the stored password, so it must be
        /// set again before SaveToFile will write.
        /// </summary>
        private string m_Password;
        /// <summary>
        /// Bitmaps for display, keyed by image name without extension; entries are disposed
        /// whenever the dictionary is cleared.
        /// </summary>
        Dictionary<string, Bitmap> m_BitmapDict = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Raw image bytes under the same keys, the source SaveToFile writes from; it stays empty
        /// after a load without cacheBytes, which makes every image slot save as length 0.
        /// </summary>
        Dictionary<string, byte[]> m_BitmapBytesDict = new Dictionary<string, byte[]>();
        /// <summary>
        /// True only after a successful LoadFromStream; Reset sets it back to false.
        /// </summary>
        public bool componentDataInit;
        public SkinConfigManager()
        {
            // Seeds a default entry for every component name so the config is complete before any
            // file is loaded.
            Reset();
        }

        /// <summary>
        /// Bitmaps handed out by GetBitmap are owned here and are disposed when Reset or ReloadImages
        /// drops them, or when the manager is finalised.
        /// </summary>
        ~SkinConfigManager()
        {
            if (m_BitmapDict != null)
            {
                foreach (var v in m_BitmapDict.Values)
                {
                    v.Dispose();
                }
            }
        }

        public void SetPassword(string password)
        {
            m_Password = password;
        }

        /// <summary>
        /// Disposes and drops every cached image, clears componentDataInit and builds a fresh
        /// config with one entry per name in m_ComponentNames, each at location (1119,194) with
        /// size 43x39; colours take the SkinConfig field defaults.
        /// </summary>
        public void Reset()
        {
            foreach (var v in m_BitmapDict.Values)
            {
                v.Dispose();
            }
            m_BitmapDict.Clear();
            m_BitmapBytesDict.Clear();
            componentDataInit = false;
            m_SkinConfig = new SkinConfig();
            m_SkinConfig.skinComponentDatas = new List<SkinComponentData>();
            for (int i = 0; i < m_ComponentNames.Length; ++i)
            {
                string name = m_ComponentNames[i];
                SkinComponentData componentData = new SkinComponentData()
                {
                    Name = name,
                    Location = new SkinComponentLocation(1119,194),
                    Size = new SkinComponentSize(43,39)
                };
                m_SkinConfig.skinComponentDatas.Add(componentData);
            }
        }
        /// <summary>
        /// LoadFromStream's BinaryReader closes the stream. cacheBytes is true so that SaveToFile
        /// can write the loaded images back.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    return LoadFromStream(stream, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("皮肤异常:" + ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the file has the skin header and its stored password decodes to
        /// exactly the given string; a wrong header, a short file or any exception gives false
        /// without a message box.
        /// </summary>
        public bool CheckPassword(string fileName, string password)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    using (BinaryReader br = new BinaryReader(stream))
                    {
                        byte[] skinFileHeaderBytes = br.ReadBytes(SkinFileHeader.Length);
                        if (!Encoding.UTF8.GetString(skinFileHeaderBytes).Equals(SkinFileHeader))
                        {
                            Console.WriteLine("无效皮肤配置");
                            return false;
                        }
                        // The password block is a 32-bit little-endian length followed by that
                        // many UTF8 bytes.
                        Int32 passwordLen = br.ReadInt32();
                        byte[] passwordBytes = br.ReadBytes(passwordLen);
                        var filePassword = Base64Util.Base64Decrypt(Encoding.UTF8.GetString(passwordBytes));
                        if (password.Equals(filePassword))
                        {
                            return true;   
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Checks only the header bytes, not the rest of the file.
        /// </summary>
        public bool IsValidFile(string fileName)
        {
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    using (BinaryReader br = new BinaryReader(stream))
                    {
                        byte[] skinFileHeaderBytes = br.ReadBytes(SkinFileHeader.Length);
                        if (!Encoding.UTF8.GetString(skinFileHeaderBytes).Equals(SkinFileHeader))
                        {
                            Console.WriteLine("无效皮肤配置");
                            return false;
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the layout SaveToFile writes: header, length-prefixed password, length-prefixed
        /// encoded JSON config, then one length-prefixed gzip block per entry of s_ImageNames.
        /// Disposing the BinaryReader also closes the caller's stream. The dictionaries are not
        /// cleared here, so an image name already cached makes Add throw and the load returns
        /// false; they need to be empty first.
        /// </summary>
        public bool LoadFromStream(Stream stream,bool cacheBytes=false)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(stream))
                {
                    byte[] skinFileHeaderBytes = br.ReadBytes(SkinFileHeader.Length);
                    if (!Encoding.UTF8.GetString(skinFileHeaderBytes).Equals(SkinFileHeader))
                    {
                        Console.WriteLine("无效皮肤配置");
                        return false;
                    }
                    Int32 passwordLen = br.ReadInt32();
                    // The stored password is read past without being checked; CheckPassword is the
                    // separate way to verify it.
                    br.ReadBytes(passwordLen);
                    Int32 textLen = br.ReadInt32();
                    byte[] textBytes = br.ReadBytes(textLen);
                    var configText = Base64Util.Base64Decrypt(Encoding.UTF8.GetString(textBytes));
                    // Replaces the whole config, so components missing from the JSON are only
                    // recreated later by GetComponentData with its 100x100 defaults.
                    m_SkinConfig = JsonMapper.ToObject<SkinConfig>(configText);
                    int imageReadCnt = 0;
                    for (int i = 0; i < s_ImageNames.Length; ++i)
                    {
                        // Length 0 marks an empty slot, and i still advances so later images stay
                        // matched to their names: a 0 in the third slot leaves "功能A_2" unset and
                        // the next block becomes "功能A_3".
                        Int32 imageLen = br.ReadInt32();
                        if (imageLen != 0)
                        {
                            byte[] imageBytes = Decompress(br.ReadBytes(imageLen));
                            if (imageReadCnt < s_ImageNames.Length)
                            {
                                string imageName = Path.GetFileNameWithoutExtension(s_ImageNames[i]);
                                // The MemoryStream is left undisposed because a GDI+ Bitmap built
                                // from a stream needs that stream open for the bitmap's lifetime.
                                MemoryStream memoryStream = new MemoryStream(imageBytes);
                                m_BitmapDict.Add(imageName, new Bitmap(memoryStream));
                                // Bytes are cached after decompression, so SaveToFile compresses
                                // them again.
                                if (cacheBytes)
                                {
                                    m_BitmapBytesDict.Add(imageName, imageBytes);
                                }
                            }
                        }
                    }
                }
                // Reached only when the header, the config and all 30 image slots were read
                // without an exception.
                componentDataInit = true;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("加载皮肤异常:" + ex);
                return false;
            }
        }
        /// <summary>
        /// Inflates a gzip block by copying 81920-byte chunks until Read returns 0, collecting
        /// output of any size in memory.
        /// </summary>
        private byte[] Decompress(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    using (MemoryStream outMemoryStream = new MemoryStream())
                    {
                        byte[] buf = new byte[81920];
                        int len;
                        while ((len = gzip.Read(buf, 0, buf.Length)) != 0)
                        {
                            outMemoryStream.Write(buf, 0, len);
                        }
                        return outMemoryStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The gzip stream is opened with leaveOpen and closed before ToArray, so its final block
        /// and footer are already in ms when the bytes are copied out.
        /// </summary>
        private byte[] CompressByte(byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    gzip.Write(bytes, 0, bytes.Length);
                    gzip.Close();
                    return ms.ToArray();
                }
            }
        }

        public SkinConfig GetConfig()
        {
            return m_SkinConfig;
        }

        /// <summary>
        /// Ignores names that are neither in the config nor in m_ComponentNames, because
        /// GetComponentData returns null for them; replaces the location object rather than
        /// changing it in place.
        /// </summary>
        public void UpdateLocation(string name, Point location)
        {
            var data = GetComponentData(name);
            if (data == null)
            {
                return;
            }
            data.Location = new SkinComponentLocation
            {
                x = location.X,
                y = location.Y,
            };
        }

        /// <summary>
        /// Same lookup rule as UpdateLocation; a new SkinComponentSize object replaces the old one.
        /// </summary>
        public void UpdateSize(string name, Size size)
        {
            var data = GetComponentData(name);
            if (data == null)
            {
                return;
            }
            data.Size = new SkinComponentSize
            {
                width = size.Width,
                height = size.Height,
            };
        }

        /// <summary>
        /// Returns the first entry with a matching name, compared case-sensitively. If there is
        /// none but the name is a known component, a default entry at (100,100) sized 100x100 is
        /// appended to the config and returned, so a loaded config that lacks that component gains
        /// it. Unknown names give null.
        /// </summary>
        public SkinComponentData GetComponentData(string name)
        {
            var componentDatas = m_SkinConfig.skinComponentDatas;
            foreach (var v in componentDatas)
            {
                if (v.Name == name)
                {
                    return v;
                }
            }
            foreach (var v in m_ComponentNames)
            {
                if (v == name)
                {
                    var d = new SkinComponentData
                    {
                        Name = name,
                        Location = new SkinComponentLocation(100,100),
                        Size = new SkinComponentSize(100,100)
                    };
                    componentDatas.Add(d);
                    return d;   
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the name without extension, e.g. "启动_1", and returns null when that slot was empty
        /// or never loaded.
        /// </summary>
        public Bitmap GetBitmap(string name)
        {
            Bitmap b;
            if (m_BitmapDict.TryGetValue(name, out b))
            {
                return b;
            }
            return null;
        }

        /// <summary>
        /// Requires all 30 files from s_ImageNames to be present in the folder, reporting only the
        /// first missing one.
        /// </summary>
        public bool CheckImage(string imageFolder)
        {
            foreach (var v in s_ImageNames)
            {
                if (!File.Exists(Path.Combine(imageFolder,v)))
                {
                    MessageBox.Show("文件不存在:"+v);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clearing both dictionaries first lets LoadImages Add the same keys without a
        /// duplicate-key exception.
        /// </summary>
        public void ReloadImages(string imageFolder)
        {
            foreach (var v in m_BitmapDict.Values)
            {
                v.Dispose();
            }
            m_BitmapDict.Clear();
            m_BitmapBytesDict.Clear();
            LoadImages(imageFolder);
        }

        /// <summary>
        /// Loads each image that exists in the folder; missing files are skipped and later save as
        /// empty slots. Both a Bitmap and the raw file bytes are kept, so SaveToFile stores the
        /// original file contents rather than a re-encoded bitmap. The dictionaries must not
        /// already hold these names.
        /// </summary>
        public void LoadImages(string imageFolder)
        {
            foreach (var v in s_ImageNames)
            {
                string path = Path.Combine(imageFolder, v);
                if (File.Exists(path))
                {
                    var name = Path.GetFileNameWithoutExtension(v);
                    m_BitmapDict.Add(name,new Bitmap(path));
                    m_BitmapBytesDict.Add(name, File.ReadAllBytes(path));
                }
            }
        }

        /// <summary>
        /// Returns false without touching the file when no password is set. Otherwise writes the
        /// layout LoadFromStream reads, with each length as a 32-bit int; image slots follow
        /// s_ImageNames order, and a slot with no cached bytes is written as length 0.
        /// </summary>
        public bool SaveToFile(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(m_Password))
                {
                    return false;
                }
                using (FileStream stream = File.OpenWrite(fileName))
                {
                    // Write(byte[]) emits the bytes with no length, which is why every block
                    // writes its length first.
                    BinaryWriter binaryWriter = new BinaryWriter(stream);
                    byte[] HeaderBytes = Encoding.UTF8.GetBytes(SkinFileHeader);
                    binaryWriter.Write(HeaderBytes);
                    var passwordEncoded = Base64Util.Base64Encrypt(m_Password);
                    byte[] passwordBytes = Encoding.UTF8.GetBytes(passwordEncoded);
                    binaryWriter.Write(passwordBytes.Length);
                    binaryWriter.Write(passwordBytes);
                    var text = JsonMapper.ToJson(m_SkinConfig);
                    var configTextEncoded = Base64Util.Base64Encrypt(text);
                    byte[] configTextBytes = Encoding.UTF8.GetBytes(configTextEncoded);
                    int configTextLen = configTextBytes.Length;
                    binaryWriter.Write(configTextLen);
                    binaryWriter.Write(configTextBytes);
                    for (int i = 0; i < s_ImageNames.Length; ++i)
                    {
                        string name = Path.GetFileNameWithoutExtension(s_ImageNames[i]);
                        byte[] bytes;
                        if (m_BitmapBytesDict.TryGetValue(name, out bytes))
                        {
                            if (bytes != null)
                            {
                                bytes = CompressByte(bytes);
                                int imageLen = bytes.Length;
                                binaryWriter.Write(imageLen);
                                binaryWriter.Write(bytes);
                            }
                            else
                            {
                                binaryWriter.Write(0);
                            }
                        }
                        else
                        {
                            binaryWriter.Write(0);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show("保存皮肤异常");
                return false;
            }
        }

        /// <summary>
        /// Encodes a bitmap as JPEG into a byte array.
        /// </summary>
        private byte[] BitmapToBytes(Bitmap bitmap)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                return memoryStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Serialised to and from JSON by JsonMapper through its public fields. Every colour defaults
    /// to red except colorForeButtonGameName, which defaults to white.
    /// </summary>
    public class SkinConfig
    {
        public List<SkinComponentData> skinComponentDatas;

        //服务器选择区背景色
        public SkinColor colorBgServer = new SkinColor(Color.Red);
        //服务器选择区字体色
        public SkinColor colorFontServer = new SkinColor(Color.Red);
        //状态字体色
        public SkinColor colorFontStatu = new SkinColor(Color.Red);
        //进度条色
        public SkinColor colorProgress = new SkinColor(Color.Red);
        //版本
        public SkinColor colorFontVersion = new SkinColor(Color.Red);
        //背景按钮
        public SkinColor colorForeBack = new SkinColor(Color.Red);
        //游戏名
        public SkinColor colorForeGameName = new SkinColor(Color.Red);
        //游戏按钮
        public SkinColor colorForeButtonGameName = new SkinColor(Color.White);
        public SkinColor colorForeSelectButtonGameName = new SkinColor(Color.Red);
    }

    /// <summary>
    /// Stores only RGB as bytes, so ToColor always returns a fully opaque colour and any alpha of
    /// the source Color is lost.
    /// </summary>
    public class SkinColor
    {
        public byte r;
        public byte g;
        public byte b;

        /// <summary>
        /// Parameterless constructors here and in the size and location classes give JsonMapper a
        /// way to create instances before filling their public fields.
        /// </summary>
        public SkinColor()
        {
            
        }
        public SkinColor(Color color)
        {
            r = color.R;
            g = color.G;
            b = color.B;
        }
        public Color ToColor()
        {
            return Color.FromArgb(r, g, b);
        }
    }

    /// <summary>
    /// One entry per named component, matched by Name in GetComponentData.
    /// </summary>
    public class SkinComponentData
    {
        public string Name;
        public SkinComponentSize Size;
        public SkinComponentLocation Location;
    }

    public class SkinComponentSize
    {
        public int width;
        public int height;
        public SkinComponentSize()
        {
            
        }

        public SkinComponentSize(int w,int h)
        {
            width = w;
            height = h;
        }
        /// <summary>
        /// Converts the stored width and height into a System.Drawing.Size.
        /// </summary>
        public Size ToSize()
        {
            return new Size(width, height);
        }
    }

    public class SkinComponentLocation
    {
        public int x;
        public int y;
        public SkinComponentLocation()
        {
            
        }

        public SkinComponentLocation(int x,int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
