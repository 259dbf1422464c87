/*
 * Wraps a native channel SDK library for initialization, login and payment, and parses the login
 * result into LoginData. GameInitAndLogin logs in at once when init has already succeeded;
 * otherwise it stores the login as a continuation that the init-success callback runs. A failed
 * init drops that continuation and leaves the next call to retry init. Each delegate given to
 * native code is also held by a GCHandle in a static field, so the garbage collector cannot
 * reclaim it while the library may still call it. Strings cross as ANSI, as UTF-8 followed by zero
 * bytes, or are converted back from UTF-8 through the system ANSI code page.
 */
using LitJson;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LoginMain
{
    /// <summary>
    /// Filled by LitJson from the login-success JSON, which maps object keys onto these public
    /// fields by name, so the field names must match the keys the SDK sends.
    /// </summary>
    [Serializable]
    public class LoginData
    {
        public string username;
        public string nickname;
        public int user_child_id;
        public int pid;
        public string token;
        public string appId;
        public string packageId;
    }

    public class  GameSdk 
    {                 
        [DllImport("ChannelDockDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void setPlatformAndMode(bool isRelease, int platform);

        [DllImport("ChannelDockDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void gameInit(IntPtr packageId, IntPtr packageName, IntPtr appName, IntPtr appId, IntPtr appSecret, IntPtr promoteId, SdkCallback initSuccess, SdkCallback initFail);
        [DllImport("ChannelDockDLL.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern void gameLogin(IntPtr parent, SdkLoginCallback loginSuccessCallback, SdkLoginCallback loginFailCallback);
        //sdk回调函数参数必须包含Cdecl
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SdkCallback(IntPtr message);


        [DllImport("ChannelDockDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void gameSubmitInfo(int type, string server_id, string server_name, string role_id, string role_name, string role_level);

        [DllImport("ChannelDockDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void openUserCenter();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SdkLoginCallback(IntPtr messageHandle);

        [DllImport("ChannelDockDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void gamePay(IntPtr parent, int is_box, IntPtr product_id, IntPtr server_id, IntPtr server_name, IntPtr role_id, IntPtr role_name, IntPtr props_name, IntPtr body, IntPtr cp_order_number, IntPtr price, IntPtr extra, SdkPayCallback payFail);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int MultiByteToWideChar(int codePage, int flags, IntPtr lpMultiByteStr, int cbMultiByte, IntPtr lpWideCharStr, int cchWideChar);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int WideCharToMultiByte(int codePage, int flags, IntPtr lpWideCharStr, int cchWideChar, IntPtr lpMultiByteStr, int cbMultiByte, IntPtr lpDefaultChar, IntPtr lpUsedDefaultChar);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SdkPayCallback(IntPtr message);

        /// <summary>
        /// Parsed login result and the raw JSON it came from; both stay null until the first login
        /// success, and IsLogin and GamePay test the parsed one.
        /// </summary>
        private static LoginData s_LoginData;
        private static string s_LoginStr;

        /// <summary>
        /// Set only by the init-success callback; once it is true, GameInitAndLogin goes straight
        /// to login.
        /// </summary>
        private static bool s_Init = false;
        /// <summary>
        /// Set by the init-fail, login-success and login-fail callbacks, so it means the SDK has
        /// answered at least once, not that init succeeded.
        /// </summary>
        private static bool s_InitOnce = false;
        /// <summary>
        /// Keep the native-facing delegates alive; each is freed and allocated again when a new
        /// call registers a fresh delegate, and the init pair is freed once init reports either
        /// way.
        /// </summary>
        private static GCHandle s_SuccessCallbackGCHandle;
        private static GCHandle s_FailCallbackGCHandle;
        /// <summary>
        /// Continuation that the init-success callback runs once and then clears; only
        /// GameInitAndLogin sets it.
        /// </summary>
        private static ActionCallback s_InitCallback;
        private static GCHandle s_LoginSuccessCallbackGCHandle;
        private static GCHandle s_LoginFailCallbackGCHandle;
        private static ActionCallback s_LoginSuccessCallback;
        private static GCHandle s_PayFailCallbackGCHandle;

        public delegate void ActionCallback();

        #region 参数设置
        /// <summary>
        /// GameInit reads these each time it runs and passes them to gameInit as ANSI strings, so a
        /// change takes effect on the next init.
        /// </summary>
        public static string packageId = "YOUR_PACKAGE_ID";
        public static string packageName = "示例游戏(pc版)";
        public static string appName = "示例盒子-游戏";
        public static string appId = "YOUR_APP_ID";
        public static string appSecret = "YOUR_APP_SECRET";

        public static string promoteId = "1";
        #endregion

        public static string GetLoginStr()
        {
            return s_LoginStr;
        }

        public static LoginData GetLoginData()
        {
            return s_LoginData;
        }
        /// <summary>
        /// 是否初始化过
        /// </summary>
        /// <returns></returns>
        public static bool IsInitOnce()
        {
            return s_InitOnce;
        }

        public static bool IsLogin()
        {
            return s_LoginData != null;
        }

        public static void SetPlatform()
        {
            try
            {
                // Exceptions here, such as a failure to load the library, are printed and not
                // rethrown.
                setPlatformAndMode(true, 2);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public static void GameInitAndLogin(IntPtr windowHandle, ActionCallback successCallback = null)
        {
            if (!s_Init)
            {
                // The lambda captures windowHandle and successCallback from this call; a second
                // call made before init answers replaces it.
                s_InitCallback = delegate
                {
                    GameLogin(windowHandle, successCallback);
                };
                GameInit();
            }
            else
            {
                GameLogin(windowHandle, successCallback);
            }
        }

        public static void GameInit()
        {
            try
            {
                SdkCallback successCallback = OnGameInitSuccess;
                SdkCallback failCallback = OnGameInitFail;
                // Frees handles left by an earlier init that has not yet answered before
                // allocating new ones, so a repeated call does not keep two sets alive.
                if (s_SuccessCallbackGCHandle.IsAllocated)
                {
                    s_SuccessCallbackGCHandle.Free();
                }
                s_SuccessCallbackGCHandle = GCHandle.Alloc(successCallback);
                if (s_FailCallbackGCHandle.IsAllocated)
                {
                    s_FailCallbackGCHandle.Free();
                }
                s_FailCallbackGCHandle = GCHandle.Alloc(failCallback);

                IntPtr ptrPackageId = Marshal.StringToHGlobalAnsi(packageId);
                IntPtr ptrPackageName = Marshal.StringToHGlobalAnsi(packageName);
                IntPtr ptrAppName = Marshal.StringToHGlobalAnsi(appName);
                IntPtr ptrAppId = Marshal.StringToHGlobalAnsi(appId);
                IntPtr ptrAppSecret = Marshal.StringToHGlobalAnsi(appSecret);
                IntPtr ptrPromoteId = Marshal.StringToHGlobalAnsi(promoteId);
                // The outcome arrives through OnGameInitSuccess or OnGameInitFail, which also
                // release the handles allocated above.
                gameInit(ptrPackageId, ptrPackageName, ptrAppName, ptrAppId, ptrAppSecret, ptrPromoteId, successCallback, failCallback);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                MainLog.SaveLog("gameInit:" + e.ToString());
            }
        }

        public static void GameLogin(IntPtr windowHandle, ActionCallback successCallback = null)
        {
            try
            {
                // Replaces any callback still waiting from an earlier login, so only the latest
                // one runs on success.
                s_LoginSuccessCallback = successCallback;

                SdkLoginCallback loginSuccessCallback = OnGameLoginSuccessCallback;
                SdkLoginCallback loginFailCallback = OnGameLoginFailCallback;
                if (s_LoginSuccessCallbackGCHandle.IsAllocated)
                {
                    s_LoginSuccessCallbackGCHandle.Free();
                }
                s_LoginSuccessCallbackGCHandle = GCHandle.Alloc(loginSuccessCallback);
                if (s_LoginFailCallbackGCHandle.IsAllocated)
                {
                    s_LoginFailCallbackGCHandle.Free();
                }
                s_LoginFailCallbackGCHandle = GCHandle.Alloc(loginFailCallback);
                gameLogin(windowHandle, loginSuccessCallback, loginFailCallback);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public static void GamePay(IntPtr windowHandle, string productId, string serverId, string serverName, string cpOrderNumber, string price, string propsName, string body, string roleId, string roleName, string extra)
        {
            try
            {
                // Without a successful login this returns quietly, with no library call and no
                // callback.
                if (s_LoginData == null)
                {
                    return;
                }

                SdkPayCallback payCallback = OnGamePayCallback;
                if (s_PayFailCallbackGCHandle.IsAllocated)
                {
                    s_PayFailCallbackGCHandle.Free();
                }
                // Only the pay delegate is kept, and it is freed only when the next payment
                // replaces it.
                s_PayFailCallbackGCHandle = GCHandle.Alloc(payCallback);

                // Product id goes as ANSI while the other strings go through StringToIntPtr as
                // UTF-8; body alone gets a default when null, and any other null makes
                // Encoding.UTF8.GetBytes throw, which the catch below prints.
                if (body == null) body = "1";

                //口口声声说不含utf,传ansi当utf解译
                gamePay(windowHandle, 0, Marshal.StringToHGlobalAnsi(productId), StringToIntPtr(serverId),
                    StringToIntPtr(serverName), StringToIntPtr(roleId), StringToIntPtr(roleName), StringToIntPtr(propsName), StringToIntPtr(body),
                    StringToIntPtr(cpOrderNumber),
                    StringToIntPtr(price), StringToIntPtr(extra), payCallback);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// 将字符串按UTF8编码写入非托管内存
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static IntPtr StringToIntPtr(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // Four extra bytes are allocated and zeroed after the text to mark its end; "ab" takes
            // 6 bytes: 'a', 'b', then four zeros. The caller owns the block and releases it with
            // FreeHGlobal.
            IntPtr intPtr = Marshal.AllocHGlobal(bytes.Length + 4);
            Marshal.Copy(bytes, 0, intPtr, bytes.Length);
            Marshal.WriteInt32(intPtr, bytes.Length, 0);
            return intPtr;
        }

        /// <summary>
        /// 将字符串按UTF8编码写入非托管内存，返回前释放
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static IntPtr StringToIntPtr2(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            IntPtr intPtr = Marshal.AllocHGlobal(bytes.Length + 1);
            try
            {
                Marshal.Copy(bytes, 0, intPtr, bytes.Length);
                return intPtr;
            }
            finally
            {
                Marshal.FreeHGlobal(intPtr);
            }
        }
        /// <summary>
        /// Only logs the message; this is the single callback gamePay receives, given as its
        /// pay-fail argument.
        /// </summary>
        private static void OnGamePayCallback(IntPtr messageHandle)
        {
            string message = PtrToString(messageHandle);
            Console.WriteLine("OnGamePayCallback: " + message);
        }

        private static void OnGameInitSuccess(IntPtr messageHandle)
        {
            // Marks init done first, so later GameInitAndLogin calls go straight to login.
            s_Init = true;
            string message = PtrToString(messageHandle);
            Console.WriteLine("OnGameInitSuccess: " + message);

            if (s_SuccessCallbackGCHandle.IsAllocated)
            {
                s_SuccessCallbackGCHandle.Free();
            }
            if (s_FailCallbackGCHandle.IsAllocated)
            {
                s_FailCallbackGCHandle.Free();
            }
            // Runs the login queued by GameInitAndLogin and clears it so it runs at most once.
            if (s_InitCallback != null)
            {
                s_InitCallback();
            }
            s_InitCallback = null;
        }

        private static void OnGameInitFail(IntPtr messageHandle)
        {
            // Failure leaves s_Init false, so the next GameInitAndLogin retries init; the queued
            // login is discarded.
            s_InitOnce = true;
            string message = PtrToString(messageHandle);
            Console.WriteLine("OnGameInitFail: " + message);

            if (s_SuccessCallbackGCHandle.IsAllocated)
            {
                s_SuccessCallbackGCHandle.Free();
            }
            if (s_FailCallbackGCHandle.IsAllocated)
            {
                s_FailCallbackGCHandle.Free();
            }
            s_InitCallback = null;

            MainLog.SaveLog("OnGameInitFail: " + message);
        }

        private static void OnGameLoginSuccessCallback(IntPtr messageHandle)
        {
            s_InitOnce = true;

            string message = PtrToString(messageHandle);
            Console.WriteLine("OnGameLoginSuccessCallback");
            s_LoginStr = message;
            // Keeps the raw JSON and its LitJson parse; a parse error throws out of this callback
            // before the caller's callback is reached.
            s_LoginData = JsonMapper.ToObject<LoginData>(message);
            if (s_LoginSuccessCallback != null)
            {
                s_LoginSuccessCallback();
            }
            // Cleared so one login success triggers the caller's callback only once.
            s_LoginSuccessCallback = null;
        }

        private static void OnGameLoginFailCallback(IntPtr messageHandle)
        {
            s_InitOnce = true;
            // A failed login drops the pending success callback and leaves any earlier LoginData
            // in place.
            s_LoginSuccessCallback = null;
            string message = PtrToString(messageHandle);
            Console.WriteLine("OnGameLoginFailCallback: " + message);
        }

        /// <summary>
        /// 将UTF8字符串指针经unicode转为ansi后读出为string
        /// </summary>
        /// <param name="utf8Ptr"></param>
        /// <returns></returns>
        private static string PtrToString(IntPtr utf8Ptr)
        {
            // Code page 65001 is UTF-8; a length of -1 makes the call count through the
            // terminating zero, so size includes it and the buffer holds size UTF-16 units of 2
            // bytes each.
            int utf8CodePage = 65001;
            int flags = 0;
            int size = MultiByteToWideChar(utf8CodePage, flags, utf8Ptr, -1, IntPtr.Zero, 0);
            IntPtr uniCodePtr = Marshal.AllocHGlobal(size * 2);
            MultiByteToWideChar(utf8CodePage, flags, utf8Ptr, -1, uniCodePtr, size);

            //unicode转ansi
            int iCodePage = 0;
            // Code page 0 is the system ANSI code page; converting size units carries the
            // terminator across, and characters that page lacks become its default character.
            int cbMultiByte = WideCharToMultiByte(iCodePage, flags, uniCodePtr, size, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero);

            IntPtr ptr = Marshal.AllocHGlobal(cbMultiByte);
            WideCharToMultiByte(iCodePage, flags, uniCodePtr, size, ptr, cbMultiByte, IntPtr.Zero, IntPtr.Zero);
            byte[] byteTemp = new byte[cbMultiByte];
            Marshal.Copy(ptr, byteTemp, 0, cbMultiByte);
            // Encoding.Default decodes the bytes and Replace strips the copied terminator: UTF-8
            // "ok" plus its terminator gives size 3, 6 bytes of UTF-16, 3 ANSI bytes and then
            // "ok".
            string ret = Encoding.Default.GetString(byteTemp);
            Marshal.FreeHGlobal(uniCodePtr);
            Marshal.FreeHGlobal(ptr);
            return ret.Replace("\0", "");
        }

        /// <summary>
        /// ansi字符串转为UTF8编码的非托管指针
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static IntPtr StringToPtr(string value)
        {
            //calc byte len给转换结果Ansi预分配空间
            byte[] ansiBytes = Encoding.Default.GetBytes(value);
            // Encodes with Encoding.Default and appends one zero byte so that the -1 lengths below
            // can find the end.
            IntPtr ptrTemp = Marshal.AllocHGlobal(ansiBytes.Length + 1);
            Marshal.Copy(ansiBytes, 0, ptrTemp, ansiBytes.Length);
            Marshal.WriteByte(ptrTemp, ansiBytes.Length, 0);
            //转unicode
            int len = MultiByteToWideChar(0, 0, ptrTemp, -1, IntPtr.Zero, 0); //先算一下长度
            IntPtr ptrTemp2 = Marshal.AllocHGlobal(len * 2);
            MultiByteToWideChar(0, 0, ptrTemp, -1, ptrTemp2, len); //再装入buf
            //CP_UTF8
            int iCodePage = 65001;
            int flags = 0;
            // Converts len UTF-16 units, terminator included, so the returned UTF-8 block ends in
            // zero; the caller owns it and frees it with FreeHGlobal.
            int cbMultiByte = WideCharToMultiByte(iCodePage, flags, ptrTemp2, len, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero);

            IntPtr ptr = Marshal.AllocHGlobal(cbMultiByte);
            WideCharToMultiByte(iCodePage, flags, ptrTemp2, len, ptr, cbMultiByte, IntPtr.Zero, IntPtr.Zero);
            Marshal.FreeHGlobal(ptrTemp2);
            Marshal.FreeHGlobal(ptrTemp);
            return ptr;
        }
    }
}
