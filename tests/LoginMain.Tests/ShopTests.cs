/*
 * Drives the recharge flow against LauncherServer: the main window's recharge button opens
 * ShopForm, a buy tile fills the choose panel, its recharge button posts the order and then the
 * pay request, and a QRCodePanel shows a code that is decoded back to the server's pay link; the
 * server's request log is then checked. The shop work runs in a timer tick because it needs the
 * shop window opened by the click. The second test checks that new text on the QR label both
 * repaints it and raises TextChanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LoginMain.Controls;
using SkinEditor;
using Xunit;

namespace LoginMain.Tests
{
    public class ShopTests
    {
        [Fact]
        public void RechargeOpensTheShopWhoseOrderAndPayGiveTheQrCodeOfThePayLink()
        {
            // Login data for GameSdk, which signs in here as player2 with token tok-2.
            Environment.SetEnvironmentVariable("CHANNELDOCK_LOGIN",
                "{\"username\":\"player2\",\"nickname\":\"玩家二\",\"user_child_id\":1002,\"pid\":1,\"token\":\"tok-2\",\"appId\":\"100\",\"packageId\":\"200\"}");
            int port = TestFiles.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            string data = GameListTests.ServerFolder(url);
            File.WriteAllText(Path.Combine(data, "shop.json"), "[{\"id\":1,\"product_id\":\"p10\",\"price\":10.0,\"props_name\":\"元宝\",\"body\":\"1000元宝\"}," +
                "{\"id\":2,\"product_id\":\"p50\",\"price\":50.0,\"props_name\":\"元宝\",\"body\":\"5000元宝\"}]");
            using (var server = new LauncherServer(data, port))
            {
                GlobalConfig.LoginMainConfigFileName = "none.2dqn";
                SkinConfigManager.instance.Reset();
                Program.MainUrl = url + "main.txt";
                StartParams.StartGameIndex = 1;
                // The server routes by last path segment: userPay goes to its Order handler,
                // createOrder to its Pay handler.
                GlobalConfig.ShopListUrl = url + "game/2dqn/shopList";
                GlobalConfig.OrderUrl = url + "game/2dqn/userPay";
                GlobalConfig.PayUrl = url + "order/createOrder";
                GlobalConfig.RoleLogUrl = url + "Role/roleConductLog";
                // Clears the singleton's list so that the wait below sees the list fetched in this
                // test, not one left by another.
                ShopData.instance.SetShopList(null);
                QRCodePanel qrPanel = null;
                string payLink = null;

                TestFiles.OnUiThread(() =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        TestFiles.WaitFor(() => ShopData.instance.GetShopList() != null && form.treeViewServer.Nodes.Count == 2);
                        var timer = new Timer { Interval = 50 };
                        timer.Tick += (sender, e) =>
                        {
                            // Stopped first so that the handler runs only once.
                            timer.Stop();
                            ShopForm shop = Application.OpenForms.OfType<ShopForm>().Single();
                            ShopPanel tiles = shop.Controls.OfType<ShopPanel>().Single();
                            ShopChoosePanel choose = shop.Controls.OfType<ShopChoosePanel>().Single();
                            Assert.True(tiles.comShopItem2.Visible && !tiles.comShopItem3.Visible);
                            // The second tile is the item with id 2 and price 50; the order
                            // request is expected to carry that id, not its product_id p50.
                            tiles.comShopItem2.buttonBuy.PerformClick();
                            Assert.Equal("50元", choose.labelPrice.Text);
                            Assert.Equal(new object[] { "新区", "老区" }, choose.myComboBoxArea.Items.Cast<object>());
                            // Index 1 is 老区, whose one line in b.txt has server id 401, as the
                            // order request must show.
                            choose.myComboBoxArea.SelectedIndex = 1;
                            choose.textBoxAccount.Text = "role9";
                            choose.textBoxAccountConfirm.Text = "role9";
                            choose.buttonRecharge.PerformClick();
                            TestFiles.WaitFor(() => (qrPanel = shop.Controls.OfType<QRCodePanel>().SingleOrDefault()) != null && qrPanel.qrcode.BackgroundImage != null);
                            payLink = new ZXing.BarcodeReader().Decode((System.Drawing.Bitmap)qrPanel.qrcode.BackgroundImage).Text;
                            qrPanel.buttonClose.PerformClick();
                            shop.Close();
                        };
                        timer.Start();
                        form.buttonRecharge.PerformClick();
                    }
                });
                Assert.False(qrPanel.Visible);
                Assert.StartsWith(url + "pay/PAY", payLink);
                string[] requests = server.Requests.ToArray();
                // In the order body productId is sent as a string and serverId as a number.
                Assert.Contains(requests, r => r.Contains("/userPay ") && r.Contains("\"productId\":\"2\"") && r.Contains("\"serverId\":401"));
                Assert.Contains(requests, r => r.Contains("/createOrder ") && r.Contains("\"cp_order_number\":\"CP"));
                Assert.Contains(requests, r => r.Contains("/roleConductLog ") && r.Contains("\"role_id\":\"role9\""));
            }
        }

        [Fact]
        public void TheQrCodeLabelRepaintsAndTellsOfANewText()
        {
            TestFiles.OnUiThread(() =>
            {
                using (var form = new Form())
                {
                    var panel = new QRCodePanel();
                    form.Controls.Add(panel);
                    form.Show();
                    bool invalidated = false, changed = false;
                    panel.qrcode.Invalidated += (sender, e) => invalidated = true;
                    panel.qrcode.TextChanged += (sender, e) => changed = true;
                    panel.qrcode.Text = "扫码支付";
                    Assert.True(invalidated && changed);
                }
            });
        }
    }
}
