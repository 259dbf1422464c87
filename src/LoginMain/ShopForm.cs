/*
 * Runs a shop-and-recharge flow in one form. The user picks one of up to six shop items, then a
 * game, an area and an account, and a chain of HTTP calls follows. An order request feeds a pay
 * request, and the pay response becomes a QR code shown in an overlay panel; a separate role-log
 * post runs at the same time. Two same-size panels share the client area, and visibility toggles
 * switch between the item list and the choose page. Selection fields are written on the UI thread
 * before any request starts and are read later by callbacks on pool threads; UI work is sent back
 * through BeginInvoke. InitServerAddressHandler must run before any buy button is clicked, since
 * UpdateRechargeComponent uses the handler without a null check.
 */
namespace LoginMain
{
    using Controls;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Web;
    using ZXing;
    using ZXing.QrCode;
    using System.Collections.Specialized;

    public class ShopForm : Form
    {
        /// <summary>
        /// Filled in InitRechargeComponent with six item controls. Position i here matches entry i
        /// of m_ShopInfoList, and each buy handler relies on that.
        /// </summary>
        private List<ComShopItem> m_ShopItems = new List<ComShopItem>();
        private ServerAddressHandler m_ServerAddressHandler;
        /// <summary>
        /// Set by UpdateShopList. It stays null if ShopData returns null, and then every buy click
        /// selects nothing.
        /// </summary>
        private List<ShopInfo> m_ShopInfoList = null;
        private ShopInfo m_SelectShopInfo = null;
        private OrderInfo m_OrderInfo = null;
        private bool m_IsRoleConductLog = false;
        /// <summary>
        /// Blocks a second recharge click while the order request is outstanding. It is set in
        /// OnButtonRechargeClick and cleared on each failure path, or once the order response has
        /// been handled.
        /// </summary>
        private bool m_IsInOrder = false;
        private int m_SelectShopIndex = -1;

        private string m_SelectArea = null;
        /// <summary>
        /// -1 means no area is chosen. It is reset whenever the game or item changes, so an index
        /// taken from another game's area list is never reused.
        /// </summary>
        private int m_SelectAreaIndex = -1;
        private string m_RoleId = null;
        private string m_RoleName = null;
        private int m_ServerId = 0;
        private string m_ServerName = null;

        private QRCodePanel m_QRCodePanel;
        private List<MyButton> m_ButtonShopGames = new List<MyButton>();
        /// <summary>
        /// Starts at -1 and is set by SetGameIndex or by a game button.
        /// </summary>
        private int m_GameIndex = -1;
        private IContainer components = null;
        private ShopPanel shopPanel;
        private ShopChoosePanel shopChoosePanel;

        public ShopForm()
        {
            this.InitializeComponent();
        }

        public void SetGameIndex(int gameIndex)
        {
            // Negative values clamp to 0, so -1 becomes 0. There is no upper bound here; an index
            // at or past the game count simply highlights no button in UpdateRechargeComponent.
            if (gameIndex < 0)
            {
                gameIndex = 0;
            }
            m_GameIndex = gameIndex;
        }

        public void InitServerAddressHandler(ServerAddressHandler handler)
        {
            m_ServerAddressHandler = handler;
        }

        private void ShopForm_Load(object sender, EventArgs e)
        {
            // Must run before UpdateShopList, because that method loops over m_ShopItems, which is
            // filled here. In the reverse order the loop would see an empty list and change no
            // item.
            InitRechargeComponent();
            UpdateShopList();
        }

        private void InitRechargeComponent()
        {

            shopChoosePanel.buttonRecharge.Click += OnButtonRechargeClick;
            shopChoosePanel.buttonPreStep.Click += OnButtonShopPreStepClick;
            shopChoosePanel.myComboBoxArea.OnSelectedIndexChanged += OnComboBoxAreaSelectChange;
            shopPanel.Visible = true;
            shopChoosePanel.Visible = false;

            // Both scroll ranges are zeroed and the bars disabled and hidden before AutoScroll is
            // turned on.
            shopPanel.HorizontalScroll.Maximum = 0;
            shopPanel.HorizontalScroll.Enabled = false;
            shopPanel.HorizontalScroll.Visible = false;
            shopPanel.VerticalScroll.Maximum = 0;
            shopPanel.VerticalScroll.Enabled = false;
            shopPanel.VerticalScroll.Visible = false;
            shopPanel.AutoScroll = true;

            m_ShopItems.Add(shopPanel.comShopItem1);
            m_ShopItems.Add(shopPanel.comShopItem2);
            m_ShopItems.Add(shopPanel.comShopItem3);
            m_ShopItems.Add(shopPanel.comShopItem4);
            m_ShopItems.Add(shopPanel.comShopItem5);
            m_ShopItems.Add(shopPanel.comShopItem6);
            for (int i = 0; i < m_ShopItems.Count; i++)
            {
                // The loop variable is copied because a for-loop shares one i across iterations.
                // Without the copy, every handler would see its final value of 6.
                int tempIndex = i;
                m_ShopItems[i].buttonBuy.Click += (object sender, EventArgs e) =>
                {
                    // Bounds check on the click. With four shop entries, a click on the fifth item
                    // (index 4) sets the selection to null and the form stays on the list page.
                    if (m_ShopInfoList != null && tempIndex < m_ShopInfoList.Count)
                    {
                        m_SelectShopInfo = m_ShopInfoList[tempIndex];
                    }
                    else
                    {
                        m_SelectShopInfo = null;
                    }

                    if (m_SelectShopInfo == null)
                    {
                        return;
                    }

                    // Pages switch only after a non-null selection, because
                    // UpdateRechargeComponent reads m_SelectShopInfo.price.
                    shopChoosePanel.Visible = true;
                    shopPanel.Visible = false;
                    m_SelectShopIndex = tempIndex;
                    UpdateRechargeComponent();
                };
            }

            m_ButtonShopGames.Add(shopChoosePanel.buttonShopGame0);
            m_ButtonShopGames.Add(shopChoosePanel.buttonShopGame1);
            m_ButtonShopGames.Add(shopChoosePanel.buttonShopGame2);
            m_ButtonShopGames.Add(shopChoosePanel.buttonShopGame3);
            // Game buttons get click handlers only when MergeVersion is true. Otherwise they are
            // styled and may be shown, but clicking them never changes m_GameIndex.
            if (GlobalConfig.MergeVersion)
            {
                shopChoosePanel.buttonShopGame0.Click += OnShopGame0Click;
                shopChoosePanel.buttonShopGame1.Click += OnShopGame1Click;
                shopChoosePanel.buttonShopGame2.Click += OnShopGame2Click;
                shopChoosePanel.buttonShopGame3.Click += OnShopGame3Click;
            }
            // The bound of 4 matches the four buttons added just above.
            for (int i = 0; i < 4; i++)
            {
                MyButton button = m_ButtonShopGames[i];
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
                button.FlatAppearance.MouseDownBackColor = Color.Transparent;
                button.FlatAppearance.MouseOverBackColor = Color.Transparent;
                button.BackColor = Color.Transparent;
                button.BackgroundImageLayout = ImageLayout.Stretch;
                button.ImageAlign = ContentAlignment.MiddleCenter;
                // Bold 12-point text. The three color settings give distinct normal, pressed and
                // hover text colors.
                button.Font = new Font("微软雅黑", 12, FontStyle.Bold, GraphicsUnit.Point, 134);
                button.ForeColor = Color.FromArgb(172, 104, 15);
                button.NormalForeColor = Color.FromArgb(200, 200, 200);
                button.MouseDownForeColor = Color.FromArgb(192, 124, 25);
                button.MouseOverForeColor = Color.FromArgb(150, 84, 5);
                // The background and back images share one resource, and the hover and press
                // images share another.
                button.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
                button.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
                button.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
                button.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            }
        }

        private void OnShopGame0Click(object sender, EventArgs e)
        {
            OnGameButtonClick(0);
        }

        private void OnShopGame1Click(object sender, EventArgs e)
        {
            OnGameButtonClick(1);
        }

        private void OnShopGame2Click(object sender, EventArgs e)
        {
            OnGameButtonClick(2);
        }

        private void OnShopGame3Click(object sender, EventArgs e)
        {
            OnGameButtonClick(3);
        }

        /// <summary>
        /// Shared by the four game click handlers. Rerunning UpdateRechargeComponent moves the
        /// highlight, reloads the area list for the new game and clears the chosen area.
        /// </summary>
        private void OnGameButtonClick(int gameIndex)
        {
            m_GameIndex = gameIndex;
            UpdateRechargeComponent();
        }

        private void UpdateRechargeComponent()
        {
            // Needs a non-null m_SelectShopInfo. The choose page, where this runs, is only shown
            // after a buy click has passed the null check. A price of 30 shows as "30元".
            shopChoosePanel.labelPrice.Text = string.Format("{0}元", m_SelectShopInfo.price);
            m_SelectAreaIndex = -1;

            int gameIndex = m_GameIndex;
            List<ServerAddressUrlData> gameDatas = m_ServerAddressHandler.GetGameUrlDatas();
            // Buttons past the game count are hidden. With two games, buttons 0 and 1 show the
            // game names and buttons 2 and 3 are hidden. Only the button whose index equals
            // m_GameIndex is marked Selected.
            for (int i = 0; i < m_ButtonShopGames.Count; i++)
            {
                MyButton button = m_ButtonShopGames[i];
                if (i < gameDatas.Count)
                {
                    ServerAddressUrlData gameData = gameDatas[i];
                    button.Visible = true;
                    button.Text = gameData.game;
                    if (gameIndex == i)
                    {
                        button.Selected = true;
                    }
                    else
                    {
                        button.Selected = false;
                    }
                }
                else
                {
                    button.Visible = false;
                }
            }
            m_ServerAddressHandler.GetGameData(gameIndex);

            UpdateShopPageArea();
        }

        private void UpdateShopPageArea()
        {
            m_SelectAreaIndex = -1;
            // The text and index are reset before the null check. The item list is only replaced
            // when game data exists, so with null data the old items stay in the list.
            shopChoosePanel.myComboBoxArea.Texts = "";
            ServerAddressGameData gameData = m_ServerAddressHandler.GetGameData(m_GameIndex);
            if(gameData == null)
            {
                return;
            }
            List<ServerAddressAreaData> areas = gameData.areas;
            // Combo items follow the order of gameData.areas. OnButtonRechargeClick depends on
            // this, because it uses SelectedIndex directly as an index into areas.
            shopChoosePanel.myComboBoxArea.Items.Clear();
            for (int i = 0; i < areas.Count; i++)
            {
                shopChoosePanel.myComboBoxArea.Items.Add(areas[i].area);
            }
        }

        private void UpdateShopList()
        {
            // With four entries, items 0 to 3 are shown with their buy text cleared and items 4
            // and 5 are hidden. With a null list, items keep whatever visibility they already had.
            m_ShopInfoList = ShopData.instance.GetShopList();
            if (m_ShopInfoList == null)
            {
                return;
            }
            for (int i = 0; i < m_ShopItems.Count; i++)
            {
                ComShopItem item = m_ShopItems[i];
                if (i < m_ShopInfoList.Count)
                {
                    item.buttonBuy.Text = "";
                    item.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        private void OnButtonShopPreStepClick(object sender, EventArgs e)
        {
            // Returns to the list page. The selected item, game and account fields are kept.
            if (shopChoosePanel.Visible)
            {
                shopChoosePanel.Visible = false;
                shopPanel.Visible = true;
            }
        }

        private void OnComboBoxAreaSelectChange(object sender, EventArgs e)
        {
            // OnButtonRechargeClick uses the stored index to pick the entry in gameData.areas.
            m_SelectAreaIndex = shopChoosePanel.myComboBoxArea.SelectedIndex;
        }

        private void OnButtonRechargeClick(object sender, EventArgs e)
        {
            // Checks run in order: an area must be chosen, the account must be non-empty and match
            // its confirmation exactly (ordinal, case-sensitive), game data must exist, no order
            // may be in progress, and the area must have at least one line. Only then is any state
            // captured.
            if (m_SelectAreaIndex == -1)
            {
                MessageBox.Show("请选择分区");
                return;
            }

            if (string.IsNullOrEmpty(shopChoosePanel.textBoxAccount.Text))
            {
                MessageBox.Show("请输入充值的账号");
                return;
            }

            if (!shopChoosePanel.textBoxAccount.Text.Equals(shopChoosePanel.textBoxAccountConfirm.Text))
            {
                MessageBox.Show("账号输入不一致");
                return;
            }

            ServerAddressGameData gameData = m_ServerAddressHandler.GetGameData(m_GameIndex);
            if(gameData == null)
            {
                return;
            }
            // The busy state is reported only to the console.
            if (m_IsInOrder)
            {
                Console.WriteLine("支付请求中...");
                return;
            }


            // Relies on the combo items mirroring areas in the same order.
            ServerAddressAreaData areaData = gameData.areas[m_SelectAreaIndex];
            if (areaData.lines.Count == 0)
            {
                return;
            }
            m_IsInOrder = true;
            // The account text fills both the role id and the role name.
            m_RoleId = shopChoosePanel.textBoxAccount.Text;
            m_RoleName = shopChoosePanel.textBoxAccount.Text;
            m_SelectArea = areaData.area;
            // The first line's serverId is used. "12" gives 12; text that does not parse makes
            // TryParse leave 0.
            int.TryParse(areaData.lines[0].serverId, out m_ServerId);
            // Joins game and area with a colon, so game "G" and area "A1" give "G:A1".
            m_ServerName = gameData.game + ":" + areaData.area;
            // The order and role-log requests start on their own. Both begin asynchronously, so
            // this method returns at once.
            RequestOrderInfo();

            RequestRoleConductLog();
        }

        private void RequestOrderInfo()
        {
            try
            {
                // Starts the order chain. Only the method, content type and token header are set
                // here; the body is written in OnRequestOrderInfoRequestStream.
                HttpWebRequest httpWebRequest = HttpWebRequest.Create(GlobalConfig.OrderUrl) as HttpWebRequest;

                httpWebRequest.Method = "Post";
                httpWebRequest.ContentType = "application/json";
                LoginData loginData = GameSdk.GetLoginData();
                httpWebRequest.Headers.Add("token", loginData.token);
                httpWebRequest.BeginGetRequestStream(OnRequestOrderInfoRequestStream, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求商品订单异常失败！");
                // Only failures that happen before the async call is queued reach here. Later
                // failures clear the flag in the callbacks.
                m_IsInOrder = false;
            }
        }

        private void OnRequestOrderInfoRequestStream(IAsyncResult asyncResult)
        {
            try
            {
                HttpWebRequest httpWebRequest = asyncResult.AsyncState as HttpWebRequest;
                LoginData loginData = GameSdk.GetLoginData();
                // The body is built from fields captured at click time. roleName takes m_RoleId,
                // which holds the same account text as m_RoleName.
                string text = JsonMapper.ToJson(new RequestOrderInfo
                {
                    productId = m_SelectShopInfo.id.ToString(),
                    serverId = m_ServerId,
                    serverName = m_ServerName,
                    roleId = m_RoleId,
                    roleName = m_RoleId,
                    appId = loginData.appId,
                    packageId = loginData.packageId,
                    price = m_SelectShopInfo.price.ToString(),
                    propsName = m_SelectShopInfo.props_name,
                    body = m_SelectShopInfo.body,

                });
                byte[] body = Encoding.UTF8.GetBytes(text);
                // The using block closes the request stream before BeginGetResponse, so the body
                // is complete before the response is requested.
                using (Stream stream = httpWebRequest.EndGetRequestStream(asyncResult))
                {
                    stream.Write(body, 0, body.Length);
                }

                httpWebRequest.BeginGetResponse(OnRequestOrderInfoResponse, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求商品订单异常失败！");
                m_IsInOrder = false;
            }
        }

        private void OnRequestOrderInfoResponse(IAsyncResult asyncResult)
        {
            try
            {
                // Error HTTP statuses normally reach the catch as a WebException, so the non-OK
                // branch below sees only other non-error codes.
                using (HttpWebResponse httpWebResponse = (asyncResult.AsyncState as HttpWebRequest).EndGetResponse(asyncResult) as HttpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        Console.WriteLine("订单结果" + text);
                        ResponseOrderInfo response = JsonMapper.ToObject<ResponseOrderInfo>(text);
                        // The service's own code of 200 marks success here. It is separate from
                        // the HTTP status.
                        if (response.code == 200)
                        {
                            OrderInfo orderInfo = response.data;
                            m_OrderInfo = orderInfo;
                            // BeginInvoke needs a window handle, so without one the pay step is
                            // skipped entirely. The pay request then starts on the UI thread.
                            if (IsHandleCreated)
                            {
                                BeginInvoke(new MethodInvoker(() =>
                                {
                                    // Validate() returning false stops the pay step before
                                    // RequestPay runs.
                                    if (!Validate())
                                    {
                                        return;
                                    }
                                    Console.WriteLine(string.Format("productId: {0} {1} {2} {3} {4} {5} {6} {7} {8} {9}",
                                        m_SelectShopInfo.product_id, m_ServerId, m_ServerName, orderInfo.cpOrderNumber,
                                        m_SelectShopInfo.price, m_SelectShopInfo.props_name, m_SelectShopInfo.body,
                                        m_RoleId, m_RoleName, orderInfo.extra));
                                    RequestPay();
                                }));
                            }
                        }
                        else
                        {
                            MessageBox.Show("OrderInfo: " + response.message);
                        }
                    }
                    else
                    {
                        Console.WriteLine("请求商品订单失败！");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求商品订单处理异常失败！");
            }
            // Cleared once order handling ends, whatever the outcome. RequestPay is only queued by
            // then, so it may still be pending.
            m_IsInOrder = false;
        }

        private void RequestPay()
        {
            try
            {
                // Runs on the UI thread. The headers carry login and promoter identifiers, and the
                // JSON body is written in OnRequestPayRequestStream.
                LoginData loginData = GameSdk.GetLoginData();
                HttpWebRequest httpWebRequest = HttpWebRequest.Create(GlobalConfig.PayUrl) as HttpWebRequest;
                httpWebRequest.Method = "POST";
                httpWebRequest.Timeout = 5000;
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("packageId", loginData.packageId);
                httpWebRequest.Headers.Add("promoteId", GameSdk.promoteId);
                httpWebRequest.Headers.Add("appId", loginData.appId);
                httpWebRequest.Headers.Add("deviceInfo", "3");
                httpWebRequest.Headers.Add("deviceId", "1");
                httpWebRequest.Headers.Add("appInfoVersion", "2");
                httpWebRequest.Headers.Add("platform", "1");


                httpWebRequest.BeginGetRequestStream(OnRequestPayRequestStream, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求支付信息异常失败！");
            }
        }

        private void OnRequestPayRequestStream(IAsyncResult asyncResult)
        {
            try
            {
                LoginData loginData = GameSdk.GetLoginData();
                // The sign is the MD5 of the fields joined with no separators, in a fixed order,
                // with appSecret last. The literal 0 in fourth place is the same value sent as
                // is_box. For example, body "x", order number "42", extra "e" and price 6 start
                // the string as "x42e06". Changing a sent value without changing it here makes the
                // sign disagree with the body.
                string md5Sign = Md5Util.GetMD5HashWithString(m_SelectShopInfo.body + m_OrderInfo.cpOrderNumber + m_OrderInfo.extra + string.Format("{0}", 0) + string.Format("{0}", m_SelectShopInfo.price) + m_SelectShopInfo.product_id + m_SelectShopInfo.props_name + m_RoleId + m_RoleName + string.Format("{0}", m_ServerId) + m_ServerName + string.Format("{0}", loginData.user_child_id)+ GameSdk.appSecret);


                HttpWebRequest httpWebRequest = asyncResult.AsyncState as HttpWebRequest;
                string text = JsonMapper.ToJson(new RequestPay
                {
                    user_id = loginData.user_child_id,
                    product_id = m_SelectShopInfo.product_id,
                    server_id = m_ServerId.ToString(),
                    server_name = m_ServerName,
                    role_id = m_RoleId,
                    role_name = m_RoleName,
                    props_name = m_SelectShopInfo.props_name,
                    body = m_SelectShopInfo.body,
                    cp_order_number = m_OrderInfo.cpOrderNumber,
                    price = m_SelectShopInfo.price,
                    is_box = 0,
                    extra = m_OrderInfo.extra,
                    md5_sign = md5Sign

                });
                byte[] body = Encoding.UTF8.GetBytes(text);
                // As in the order chain, the stream must be closed before the response is
                // requested.
                using (Stream stream = httpWebRequest.EndGetRequestStream(asyncResult))
                {
                    stream.Write(body, 0, body.Length);
                }

                httpWebRequest.BeginGetResponse(OnRequestPayResponse, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求支付信息异常失败！");
            }
        }

        private void OnRequestPayResponse(IAsyncResult asyncResult)
        {
            try
            {
                using (HttpWebResponse httpWebResponse = (asyncResult.AsyncState as HttpWebRequest).EndGetResponse(asyncResult) as HttpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        Console.WriteLine(text);
                        ResponsePay response = JsonMapper.ToObject<ResponsePay>(text);
                        Console.WriteLine(Regex.Unescape(response.msg));
                        // Success here is code 0, unlike the order response, which uses 200.
                        if (response.code == 0)
                        {
                            PayInfo payInfo = response.data;
                            if (IsHandleCreated)
                            {
                                BeginInvoke(new MethodInvoker(() =>
                                {
                                    if (!Validate())
                                    {
                                        return;
                                    }
                                    // The overlay is created once and reused for later payments.
                                    // BringToFront places it above both panels.
                                    if (m_QRCodePanel == null)
                                    {
                                        m_QRCodePanel = new QRCodePanel();
                                        this.Controls.Add(m_QRCodePanel);
                                        m_QRCodePanel.buttonClose.BackgroundImage = global::LoginMain.Properties.Resources.关闭;
                                        m_QRCodePanel.Location = new Point(0, 0);
                                        m_QRCodePanel.BringToFront();
                                    }
                                    m_QRCodePanel.Visible = true;

                                    // pc_qrcode is URL-decoded and parsed as a URI, and only its
                                    // url query parameter is encoded. A query "?url=abc&k=1"
                                    // yields "abc".
                                    Uri uri = new Uri(HttpUtility.UrlDecode(payInfo.pc_qrcode, Encoding.GetEncoding("utf-8")));
                                    NameValueCollection queryString = HttpUtility.ParseQueryString(uri.Query);
                                    string url = queryString["url"];
                                    Console.WriteLine(url);
                                    var writer = new BarcodeWriter();
                                    writer.Format = BarcodeFormat.QR_CODE;
                                    // Makes a 300×300 image with a one-module margin and UTF-8
                                    // content, with ECI disabled.
                                    var options = new QrCodeEncodingOptions();
                                    options.DisableECI = true;
                                    options.CharacterSet = "UTF-8";
                                    options.Width = 300;
                                    options.Height = 300;
                                    options.Margin = 1;
                                    writer.Options = options;
                                    var map = writer.Write(url);
                                    m_QRCodePanel.qrcode.BackgroundImage = map;

                                }));
                            }
                        }
                        else
                        {
                            Console.WriteLine("请求支付信息失败！" + response.msg);
                            MessageBox.Show("Pay:" + response.msg);
                        }
                    }
                    else
                    {
                        Console.WriteLine("请求支付信息失败！");
                        MessageBox.Show("请求支付信息失败");
                    }
                    httpWebResponse.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求支付信息处理失败！");
                // Any exception in this callback, including parse errors, is reported with the
                // same message box as an HTTP failure.
                MessageBox.Show("请求支付信息失败");
            }
        }

        private void RequestRoleConductLog()
        {
            try
            {
                // Stays true while the log chain runs. It is cleared on each failure path and at
                // the end of the response handler.
                m_IsRoleConductLog = true;

                HttpWebRequest httpWebRequest = HttpWebRequest.Create(GlobalConfig.RoleLogUrl) as HttpWebRequest;
                LoginData loginData = GameSdk.GetLoginData();
                httpWebRequest.Method = "POST";
                httpWebRequest.Timeout = 5000;
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("packageId", loginData.packageId);
                httpWebRequest.Headers.Add("promoteId", GameSdk.promoteId);
                httpWebRequest.Headers.Add("deviceInfo", "3");
                httpWebRequest.Headers.Add("deviceId", "1");
                httpWebRequest.Headers.Add("appInfoVersion", "2");
                httpWebRequest.Headers.Add("platform", "1");
                httpWebRequest.BeginGetRequestStream(OnRequestRoleConductLogRequestStream, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求上报用户信息异常失败！");
                m_IsRoleConductLog = false;
            }
        }

        /// <summary>
        /// 获取加密md5sign
        /// </summary>
        public string GetMd5Sign(JsonData jsonData, string secret)
        {
            // Joins values in sorted-key order with no separators, then adds the secret. For the
            // role log, role_id comes before role_level, which comes before role_name. Values are
            // appended through their string form, so an int 1 adds "1". List.Sort uses the default
            // string comparer, which is culture-sensitive.
            StringBuilder stringBuilder = new StringBuilder();
            //1.获取js对象的key列表
            List<string> keys = new List<string>(jsonData.Keys);
            //2.根据js的key列表排序
            keys.Sort();
            foreach (string item in keys)
            {
                // Each key is printed in the order it is signed, which helps trace a sign
                // mismatch.
                Console.WriteLine(item);
                //3.根据排序之后的key列表去取值，拼接字符串
                stringBuilder.Append(jsonData[item]);
            }
            //4.字符串尾部拼接secret
            stringBuilder.Append(secret);
            //5.MD5加密
            return Md5Util.GetMD5HashWithString(stringBuilder.ToString());
        }

        private void OnRequestRoleConductLogRequestStream(IAsyncResult asyncResult)
        {
            try
            {
                HttpWebRequest httpWebRequest = asyncResult.AsyncState as HttpWebRequest;
                LoginData loginData = GameSdk.GetLoginData();
                // Role level and type are both fixed at 1 for this report.
                int roleLevel = 1;
                int type = 1;
                JsonData jsonData = new JsonData();

                // user_id is stored as a string and server_id as an int. Both contribute the same
                // digits to the signed string.
                jsonData["user_id"] = loginData.user_child_id.ToString();
                jsonData["type"] = type;
                jsonData["role_id"] = m_RoleId;
                jsonData["role_name"] = m_RoleName;
                jsonData["role_level"] = roleLevel;
                jsonData["server_id"] = m_ServerId;
                jsonData["server_name"] = m_ServerName;
                string md5Sign = GetMd5Sign(jsonData, GameSdk.appSecret);
                // md5_sign is added after signing, so the sign is not part of its own input.
                jsonData["md5_sign"] = md5Sign;
                string text = jsonData.ToJson();

                byte[] body = Encoding.UTF8.GetBytes(text);
                using (Stream stream = httpWebRequest.EndGetRequestStream(asyncResult))
                {
                    stream.Write(body, 0, body.Length);
                }

                httpWebRequest.BeginGetResponse(OnRequestRoleConductLogResponse, httpWebRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求上报用户信息异常失败！");
                m_IsRoleConductLog = false;
            }
        }

        private void OnRequestRoleConductLogResponse(IAsyncResult asyncResult)
        {
            try
            {
                using (HttpWebResponse httpWebResponse = (asyncResult.AsyncState as HttpWebRequest).EndGetResponse(asyncResult) as HttpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        Console.WriteLine("上报用户信息" + text);
                        ResponseRoleConductLog response = JsonMapper.ToObject<ResponseRoleConductLog>(text);
                        Console.WriteLine(Regex.Unescape(response.msg));
                        if (response.code == 0)
                        {
                            if (IsHandleCreated)
                            {
                                BeginInvoke(new MethodInvoker(() =>
                                {
                                    // Validate's result is ignored, and a successful report
                                    // triggers nothing else.
                                    Validate();

                                }));
                            }
                        }
                        else
                        {
                            Console.WriteLine("上报用户信息: " + response.msg);
                        }
                    }
                    else
                    {
                        Console.WriteLine("请求上报用户信息失败！");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求上报用户信息处理异常失败！");
            }
            // Cleared on every path, success or failure.
            m_IsRoleConductLog = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container when one exists, then lets the base class release
            // the controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopForm));
            this.shopChoosePanel = new LoginMain.Controls.ShopChoosePanel();
            this.shopPanel = new LoginMain.ShopPanel();
            this.SuspendLayout();
            // 
            // shopChoosePanel
            // 
            this.shopChoosePanel.BackColor = System.Drawing.Color.Transparent;
            this.shopChoosePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shopChoosePanel.BackgroundImage")));
            this.shopChoosePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.shopChoosePanel.Location = new System.Drawing.Point(0, 0);
            this.shopChoosePanel.Name = "shopChoosePanel";
            this.shopChoosePanel.Size = new System.Drawing.Size(640, 401);
            this.shopChoosePanel.TabIndex = 1;
            // 
            // shopPanel
            // 
            this.shopPanel.AutoScroll = true;
            this.shopPanel.BackColor = System.Drawing.Color.Transparent;
            this.shopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shopPanel.BackgroundImage")));
            this.shopPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.shopPanel.Location = new System.Drawing.Point(0, 0);
            this.shopPanel.Name = "shopPanel";
            this.shopPanel.Size = new System.Drawing.Size(640, 401);
            this.shopPanel.TabIndex = 0;
            // 
            // ShopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(31)))), ((int)(((byte)(35)))));
            this.BackgroundImage = global::LoginMain.Properties.Resources.选择金额;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(640, 402);
            this.Controls.Add(this.shopChoosePanel);
            this.Controls.Add(this.shopPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShopForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "充值";
            this.Load += new System.EventHandler(this.ShopForm_Load);
            this.ResumeLayout(false);

        }
    }
}
