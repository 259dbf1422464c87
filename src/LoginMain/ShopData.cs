using System;
using System.Collections.Generic;

namespace LoginMain
{
    public  class ShopData
    {

       private static ShopData s_Instance = null;

       public static ShopData instance
        {
            get
            {
                // The instance is created on first read of this property and reused afterwards.
                // There is no other way to get one because the constructor is private.
                if (s_Instance == null)
                {
                    s_Instance = new ShopData();
                }
                return s_Instance;
            }
        }

       /// <summary>
       /// Starts out null. Only SetShopList ever assigns it.
       /// </summary>
       private List<ShopInfo> m_ShopInfoList;

       private ShopData()
       {
          
       }
          

       /// <summary>
       /// 设置商品列表
       /// </summary>
       /// <param name="shopList"></param>
        public void SetShopList(List<ShopInfo> shopList)
       {
           // Stores the caller's list reference without copying it, so later changes the caller
           // makes to that list show up here. Passing null clears the list.
           m_ShopInfoList = shopList;
       }

       /// <summary>
       /// 获取商品列表
       /// </summary>
       public List<ShopInfo> GetShopList()
       {
           // Returns null until SetShopList has been called. Callers get the stored list itself,
           // so edits they make change the shared list.
           return m_ShopInfoList;
       }
    }



    /// <summary>
    /// 道具协议数据
    /// </summary>
    [Serializable]
    public class RequestShopInfo
    {
        /// <summary>
        /// 游戏ID
        /// </summary>
        public int appId;

        /// <summary>
        /// 平台ID
        /// </summary>
        public int pid;

        /// <summary>
        /// 平台用户的ID
        /// </summary>
        public int userChildId;

        /// <summary>
        /// 平台用户的token
        /// </summary>
        public string token;

        /// <summary>
        /// 账号名
        /// </summary>
        public String username;

        /// <summary>
        /// 绑定的昵称
        /// </summary>
        public String nickname;

        /// <summary>
        /// 包ID
        /// </summary>
        public string packageId;

        /// <summary>
        /// 绑定手机号码
        /// </summary>
        public string phoneNumber;

        /// <summary>
        /// 登录器的账号名
        /// </summary>
        public string accountName;
    }

    /// <summary>
    /// 道具响应数据
    /// </summary>
    [Serializable]
    public class ResponseShopInfo
    {
        public int code;
        public string message;

        /// <summary>
        /// 登录器的版本号
        /// </summary>
        public string version;

        /// <summary>
        /// Each entry carries its own price and gold. RequestOrderInfo and RequestPay take item
        /// fields with different names and types.
        /// </summary>
        public List<ShopInfo> data;
    }
    
    [Serializable]
    public class ShopInfo
    {
        /// <summary>
        /// This numeric id is separate from product_id, which is the string the order and pay
        /// requests carry.
        /// </summary>
        public int id;
        /// <summary>
        /// 商品ID
        /// </summary>
        public string product_id;
        /// <summary>
        /// 商品价格
        /// </summary>
        public float price;
        /// <summary>
        /// 游戏币数量
        /// </summary>
        public int gold;
 
        public string props_name;
        public string body;
    }

    /// <summary>
    /// 下单请求数据
    /// </summary>
    [Serializable]
    public class RequestOrderInfo
    {
        /// <summary>
        /// 游戏ID
        /// </summary>
        public String productId;
        /// <summary>
        /// 包ID
        /// </summary>
        public String packageId;
        /// <summary>
        /// 游戏区服
        /// </summary>
        public int serverId;
        /// <summary>
        /// 区服名
        /// </summary>
        public String serverName;
       /// <summary>
       /// 角色名
       /// </summary>
        public String roleName;
        /// <summary>
        /// 角色ID
        /// </summary>
        public String roleId;

        /// <summary>
        /// 来源平台 渠道ID
        /// </summary>
        public String appId;

        /// <summary>
        /// 价格
        /// </summary>
        public String price;

        /// <summary>
        /// 道具名
        /// </summary>
        public String propsName;

        /// <summary>
        /// 道具描述
        /// </summary>
        public String body;
    }

    [Serializable]
    public class ResponseOrderInfo
    {
        public int code;
        public string message;
        public string version;
        /// <summary>
        /// Holds the order number and extra value that go into RequestPay as cp_order_number and
        /// extra.
        /// </summary>
        public OrderInfo data;
    }

    [Serializable]
    public class OrderInfo
    {
        /// <summary>
        /// 请求的订单号
        /// </summary>
        public string cpOrderNumber;

        /// <summary>
        /// 请求游戏开发商的透传参数
        /// </summary>
        public string extra;
    }


    /// <summary>
    /// Field names use underscores, unlike RequestOrderInfo. Each class keeps its own naming, so
    /// fields cannot be copied across by name.
    /// </summary>
    public class RequestPay
    {
        /// <summary>
        /// 登录器的用户ID
        /// </summary>
        public int user_id; 

        /// <summary>
        /// 商品ID
        /// </summary>
        public string product_id;
    
        /// <summary>
        /// 游戏服ID
        /// </summary>
        public string server_id; 
      
        /// <summary>
        /// 游戏服名字
        /// </summary>
        public string server_name;

         /// <summary>
         /// 角色ID
         /// </summary>
        public string role_id;

        /// <summary>
        /// 角色名
        /// </summary>
        public string role_name; 

        /// <summary>
        /// 道具名字
        /// </summary>
        public string props_name; 
     
        /// <summary>
        /// 道具描述信息
        /// </summary>
        public string body;


        /// <summary>
        /// 游戏商的订单号
        /// </summary>
        public string cp_order_number;

        /// <summary>
        /// 价格
        /// </summary>
        public float price;

        /// <summary>
        /// 是否是礼包，该字段暂时不启用
        /// </summary>
        public int is_box;

        /// <summary>
        /// 透传参数，可以返回给CP方
        /// </summary>
        public string extra;

    
        /// <summary>
        /// 用key,verify_string, pcurl, notifyurl, user_id, product_id, server_id, role_id,server_name, role_name 以及price，MD5签名得到的sign ;用于身份验证
        /// </summary>
        public string md5_sign; 
    }


    public class ResponsePay
    {
        /// <summary>
        /// Has the same shape as the other responses, but the message field here is msg rather than
        /// message.
        /// </summary>
        public int code;
        public string msg;
        /// <summary>
        /// The payment data is only read from here. The QR code to show for payment is in
        /// pc_qrcode.
        /// </summary>
        public PayInfo data;
    }

    public class PayInfo
    {
        public string pay_order_number;
        public int pay_way;
        public string product_id;
        public string product_alias_id;
        public string pc_qrcode; //一般是weixin://wxpay/bizpayurl?pr=...这种
    }


    public class ResponseRoleConductLog
    {
        public int code;
        public string msg;
    }
}
