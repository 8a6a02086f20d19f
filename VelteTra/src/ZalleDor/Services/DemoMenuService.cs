/*
 * Implements IMenuService with a fixed, hard-coded menu rather than a server call: Get waits 800
 * ms, ignores the user ID and returns the same items every time, in the same shape MenuService
 * returns.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public class DemoMenuService : IMenuService
    {
        public async Task<ObservableCollection<MenuItem>> Get(long UserID)
        {
            // Awaiting the delay makes the caller's await yield for 800 ms before the list
            // arrives, so loading states still run.
            await Task.Delay(800);

            // Fifteen items are built fresh on each call with Ids 1 to 11 and 14 to 17, so 12 and
            // 13 are absent and code that looks items up by Id must not assume a dense range.
            // Every item shares one IconColor, and Group places each under Pickup, Calender,
            // Delivery, Ops or Products. Some BanglaName values repeat the English Name, items 7
            // and 14 share one BanglaName, and so do items 8 and 9.
            return await Task.FromResult(new ObservableCollection<MenuItem>
            {
               new MenuItem { Id = 1, Name = "Day Start",BanglaName="দিন শুরু", Group="Pickup", Uri = "DayStartPage", IconColor = "#1855A5", Icon = IconEnum.Inbox },
               new MenuItem { Id = 2, Name = "Manifest Receive",BanglaName="Manifest Receive", Group="Pickup", Uri = "ManifestReceivePage", IconColor = "#1855A5", Icon = IconEnum.List },
               new MenuItem { Id = 3, Name = "My Calender",BanglaName="আমার ক্যালেন্ডার", Group="Calender", Uri = "MyCalenderHomePage", IconColor = "#1855A5", Icon = IconEnum.List },
               new MenuItem { Id = 4, Name = "Market Visit",BanglaName="বাজার পরিদর্শন", Group="Pickup", Uri = "MarketVisitListPage", IconColor = "#1855A5", Icon = IconEnum.Cubes },
               new MenuItem { Id = 5, Name = "Delivery",BanglaName="Delivery", Group="Delivery", Uri = "ProductDeliveryList", IconColor = "#1855A5", Icon = IconEnum.Truck },
               new MenuItem { Id = 6, Name = "Return Undelivered Items",BanglaName="Return Undelivered Items", Group="Delivery", Uri = "UndeliveredPage", IconColor = "#1855A5", Icon = IconEnum.List },
               new MenuItem { Id = 7, Name = "New Customer",BanglaName="বিক্রয় নিশ্চিতকরণ", Group="Ops", Uri = "CreateSalesConfirmPage", IconColor = "#1855A5", Icon = IconEnum.Customer },
               new MenuItem { Id = 8, Name = "Products",BanglaName="পণ্য", Group="Products", Uri = "ProductsManagementPage", IconColor = "#1855A5", Icon = IconEnum.Cubes },
               new MenuItem { Id = 9, Name = "Product Serials",BanglaName="পণ্য", Group="Ops", Uri = "DealerProductSerialsPage", IconColor = "#1855A5", Icon = IconEnum.List },
               new MenuItem { Id = 10, Name = "Dashboard", BanglaName="ড্যাশবোর্ড", Group="Ops", Uri = "DashboardPage", IconColor = "#1855A5", Icon = IconEnum.Inbox },
               new MenuItem { Id = 11, Name = "Stock",BanglaName="স্টক", Group="Ops", Uri = "StockPage", IconColor = "#1855A5", Icon = IconEnum.Stock },
                new MenuItem { Id = 14, Name = "New Customer(STB)",BanglaName="বিক্রয় নিশ্চিতকরণ", Group="Ops", Uri = "STBSalesConfirmPage", IconColor = "#1855A5", Icon = IconEnum.Customer },
               new MenuItem { Id = 15, Name = "Notification",BanglaName="নোটিফিকেশন", Group="Pickup", Uri = "NotificationPage", IconColor = "#1855A5", Icon = IconEnum.Notification },
               new MenuItem { Id = 16, Name = "Commission",BanglaName="কমিশন", Group="Ops", Uri = "CommissionPage", IconColor = "#1855A5", Icon = IconEnum.List },

               new MenuItem { Id = 17,BanglaName="প্রোমোশন", Name = "Promotion", Group="Pickup",Uri = "PromotionPage", IconColor = "#1855A5", Icon = IconEnum.Inbox },
           });
        }
    }
}
