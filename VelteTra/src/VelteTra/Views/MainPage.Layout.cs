/*
 * Builds the main page's view tree in code: a title view, three overflow toolbar commands, and an
 * absolute layout that holds a five-row grid with a loading overlay on top. The grid stacks a user
 * header, a KPI table, two tile lists that share row 2, an image carousel and its page indicator.
 * Almost every shown value comes from bindings against the page's binding context, so the layout
 * sets no data of its own. Tile and carousel item templates go through small loader objects whose
 * LoadDataTemplate calls back into page methods to build each item view.
 */
using ZalleDor.Components;
using VelteTra.Controls;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Both tile lists sit in grid row 2, and their IsBangla/IsDefault visibility bindings
        /// decide which one shows. Each DataTemplate is given its loader's LoadDataTemplate before
        /// it is assigned to a view, so every item is built by that loader. indicatorView must
        /// exist before CarouselView.IndicatorView is set, which links the carousel to its dots.
        /// The loading control is added after mainGrid, so it is drawn on top of it, and it
        /// receives the page's binding context through the "." binding.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "cnvNegateBool", new NegateBooleanConverter() }
            };

            NavigationPage.SetTitleView(this, CreateTitleView());

            ToolbarItems.Add(CreateToolbarItem("Refresh", "refresh.png", "RefreshCommand"));
            ToolbarItems.Add(CreateToolbarItem("Logout", "power.png", "LogoutCommand"));
            ToolbarItems.Add(CreateToolbarItem("Reset Password", "power.png", "ResetPasswordCommand"));

            var absoluteLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var mainGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            AbsoluteLayout.SetLayoutFlags(mainGrid, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mainGrid, new Rectangle(0, 0, 1, 1));

            mainGrid.Children.Add(CreateUserHeader());
            mainGrid.Children.Add(CreateKpiFrame());

            var banglaTiles = CreateTileView();
            var banglaScrollView = CreateTileScrollView("IsBanglaLangugageVisible", banglaTiles);
            var banglaTemplate = new DataTemplate();
            var banglaLoader = new BanglaTileTemplateLoader { root = this };
            banglaLoader.parentValues = new object[] { banglaTemplate, banglaTiles, banglaScrollView, mainGrid, absoluteLayout, this };
            ((IDataTemplate)banglaTemplate).LoadTemplate = banglaLoader.LoadDataTemplate;
            banglaTiles.SetValue(TileView.ItemTemplateProperty, banglaTemplate);
            mainGrid.Children.Add(banglaScrollView);

            var defaultTiles = CreateTileView();
            var defaultScrollView = CreateTileScrollView("IsDefaultLangugageVisible", defaultTiles);
            var defaultTemplate = new DataTemplate();
            var defaultLoader = new TileTemplateLoader { root = this };
            defaultLoader.parentValues = new object[] { defaultTemplate, defaultTiles, defaultScrollView, mainGrid, absoluteLayout, this };
            ((IDataTemplate)defaultTemplate).LoadTemplate = defaultLoader.LoadDataTemplate;
            defaultTiles.SetValue(TileView.ItemTemplateProperty, defaultTemplate);
            mainGrid.Children.Add(defaultScrollView);

            indicatorView = new IndicatorView
            {
                IndicatorColor = Color.LightGray,
                SelectedIndicatorColor = Color.Black,
                IndicatorSize = 7,
                HorizontalOptions = LayoutOptions.Center
            };

            var carouselContainer = new StackLayout
            {
                HeightRequest = 180,
                Margin = new Thickness(10, 0, 10, 0)
            };
            Grid.SetRow(carouselContainer, 3);
            Grid.SetColumnSpan(carouselContainer, 2);
            Grid.SetColumn(carouselContainer, 0);

            CarouselView = new CarouselView { HeightRequest = 180 };
            CarouselView.IndicatorView = indicatorView;
            var carouselTemplate = new DataTemplate();
            var carouselLoader = new CarouselImageTemplateLoader { root = this };
            carouselLoader.parentValues = new object[] { carouselTemplate, CarouselView, carouselContainer, mainGrid, absoluteLayout, this };
            ((IDataTemplate)carouselTemplate).LoadTemplate = carouselLoader.LoadDataTemplate;
            CarouselView.ItemTemplate = carouselTemplate;
            carouselContainer.Children.Add(CarouselView);
            mainGrid.Children.Add(carouselContainer);

            var indicatorContainer = new StackLayout();
            Grid.SetRow(indicatorContainer, 4);
            Grid.SetColumnSpan(indicatorContainer, 2);
            Grid.SetColumn(indicatorContainer, 0);
            indicatorContainer.Children.Add(indicatorView);
            mainGrid.Children.Add(indicatorContainer);

            absoluteLayout.Children.Add(mainGrid);

            var loadingControl = new LoadingControl();
            loadingControl.SetBinding(BindingContextProperty, new Binding("."));
            absoluteLayout.Children.Add(loadingControl);

            Content = absoluteLayout;
        }

        /// <summary>
        /// Splits the title bar into four equal columns. The logo spans the first three and the
        /// notification badge takes the last, so on a 400-unit bar the logo gets 300 and the badge
        /// gets 100.
        /// </summary>
        private Grid CreateTitleView()
        {
            var titleGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var logo = new Image
            {
                Source = "IxroraLogoWhite.png",
                HeightRequest = 50,
                WidthRequest = 150,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-20, 0, 0, 0)
            };
            Grid.SetRow(logo, 0);
            Grid.SetColumn(logo, 0);
            Grid.SetColumnSpan(logo, 3);
            titleGrid.Children.Add(logo);

            // The badge shows UnReadNotificationCount and wraps the notification button as its
            // content, so the badge is the child placed in the grid.
            var badge = new BadgeView { BackgroundColor = Color.Red };
            badge.SetBinding(BadgeView.TextProperty, new Binding("UnReadNotificationCount"));
            Grid.SetRow(badge, 0);
            Grid.SetColumn(badge, 3);

            var notificationButton = new ImageButton
            {
                Source = "belledit.png",
                HeightRequest = 50,
                WidthRequest = 50,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            notificationButton.SetBinding(ImageButton.CommandProperty, new Binding("NotificationCommand"));
            Grid.SetRow(notificationButton, 0);
            Grid.SetColumn(notificationButton, 3);

            badge.Content = notificationButton;
            titleGrid.Children.Add(badge);

            return titleGrid;
        }

        /// <summary>
        /// Secondary order puts the item in the overflow menu. The command is resolved by name from
        /// the page's binding context, so a path with no match leaves the item without a command.
        /// </summary>
        private static ToolbarItem CreateToolbarItem(string text, string icon, string commandPath)
        {
            var item = new ToolbarItem
            {
                IconImageSource = icon,
                Text = text,
                Order = ToolbarItemOrder.Secondary
            };
            item.SetBinding(MenuItem.CommandProperty, new Binding(commandPath));
            return item;
        }

        /// <summary>
        /// Builds the header that fills grid row 0 across both columns: a bar with the days since
        /// the last sale in header row 0, a round user icon on the left, and the name and
        /// distributor lines beside it in rows 1 and 2.
        /// </summary>
        private ScrollView CreateUserHeader()
        {
            var headerScrollView = new ScrollView
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.AliceBlue
            };
            Grid.SetRow(headerScrollView, 0);
            Grid.SetColumn(headerScrollView, 0);
            Grid.SetColumnSpan(headerScrollView, 2);

            var headerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var lastSaleBar = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#186DA5"),
                HeightRequest = 50
            };
            // WidthRequest is bound to a Width path, not set to a fixed size.
            lastSaleBar.SetBinding(WidthRequestProperty, new Binding("Width"));
            Grid.SetRow(lastSaleBar, 0);
            Grid.SetColumn(lastSaleBar, 0);
            Grid.SetColumnSpan(lastSaleBar, 3);

            var lastSaleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 15,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            // The string format wraps the bound value, so a DaysTillLastSale of 3 shows as "Days
            // till last sale: 3".
            lastSaleLabel.SetBinding(Label.TextProperty, new Binding("DaysTillLastSale", stringFormat: "Days till last sale: {0}"));
            lastSaleBar.Children.Add(lastSaleLabel);
            headerGrid.Children.Add(lastSaleBar);

            // A corner radius larger than half the 70-unit size, with clipping on, makes the frame
            // render as a circle.
            var iconFrame = new Frame
            {
                CornerRadius = 100,
                HeightRequest = 70,
                WidthRequest = 70,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0),
                IsClippedToBounds = true
            };
            Grid.SetRow(iconFrame, 1);
            Grid.SetRowSpan(iconFrame, 2);
            Grid.SetColumn(iconFrame, 0);
            RelativeLayout.SetXConstraint(iconFrame, Constraint.RelativeToParent(parent => parent.Width * 0.5 - 35));
            RelativeLayout.SetYConstraint(iconFrame, Constraint.RelativeToParent(parent => 25));

            // The icon text and its colour both come from bindings, UserIcon and AccentColor, and
            // the font size of 50 fits the glyph inside the 70-unit circle.
            var iconLabel = new Label { FontSize = 50 };
            iconLabel.SetBinding(Label.TextProperty, new Binding("UserIcon"));
            iconLabel.SetBinding(Label.TextColorProperty, new Binding("AccentColor"));
            iconLabel.Style = FindStyle("baseIconLabel");
            iconFrame.Content = iconLabel;
            headerGrid.Children.Add(iconFrame);

            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("UserVM.Name"));
            nameLabel.Style = FindStyle("baseLabelBold");
            Grid.SetRow(nameLabel, 1);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumnSpan(nameLabel, 2);
            headerGrid.Children.Add(nameLabel);

            var distributorLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 5, 0, 0)
            };
            distributorLabel.SetBinding(Label.TextProperty, new Binding("UserVM.DistributorName"));
            distributorLabel.Style = FindStyle("baseLabelBold");
            Grid.SetRow(distributorLabel, 2);
            Grid.SetColumn(distributorLabel, 1);
            Grid.SetColumnSpan(distributorLabel, 2);
            headerGrid.Children.Add(distributorLabel);

            headerScrollView.Content = headerGrid;
            return headerScrollView;
        }

        /// <summary>
        /// Builds a table with one header row, a one-unit separator and three KPI rows. The first
        /// column has weight 2 against 1 for the others, so on 500 units the columns get 200, 100,
        /// 100 and 100.
        /// </summary>
        private Frame CreateKpiFrame()
        {
            var kpiFrame = new Frame
            {
                BorderColor = Color.DarkOrange,
                CornerRadius = 0,
                Padding = new Thickness(8)
            };
            Grid.SetRow(kpiFrame, 1);
            Grid.SetColumn(kpiFrame, 0);
            Grid.SetColumnSpan(kpiFrame, 2);

            var kpiStack = new StackLayout();
            kpiStack.Children.Add(new Label
            {
                Text = "KPI Information",
                TextColor = Color.DarkRed,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            });

            var kpiGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            // The header labels use the same column, alignment and margin values that AddKpiRow
            // uses for the data cells, so headers and values stay lined up.
            AddKpiLabel(kpiGrid, new Label { Text = "KPI" }, 0, 0, LayoutOptions.Start, null);
            AddKpiLabel(kpiGrid, new Label { Text = "Target" }, 0, 1, LayoutOptions.Center, -50);
            AddKpiLabel(kpiGrid, new Label { Text = "Sales Count" }, 0, 2, LayoutOptions.Center, -20);
            AddKpiLabel(kpiGrid, new Label { Text = "%" }, 0, 3, LayoutOptions.Center, null);

            // Row 1 is an absolute 1-unit row, so this black grid across all four columns draws as
            // a thin line.
            var separator = new Grid { BackgroundColor = Color.Black };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 4);
            kpiGrid.Children.Add(separator);

            // Each call passes a binding root name that AddKpiRow extends with Target, Achievement
            // and Average.
            AddKpiRow(kpiGrid, 2, "Lifting/Buy", "Secondary");
            AddKpiRow(kpiGrid, 3, "Sales", "Tertiary");
            AddKpiRow(kpiGrid, 4, "LDP Sales", "LDP");

            kpiStack.Children.Add(kpiGrid);
            kpiFrame.Content = kpiStack;
            return kpiFrame;
        }

        /// <summary>
        /// Fills one table row: a fixed caption in column 0, then three labels bound to properties
        /// under the given source. For source "Secondary" the paths are "Secondary.Target",
        /// "Secondary.Achievement" and "Secondary.Average", and an average of 75 shows as "75%".
        /// </summary>
        private void AddKpiRow(Grid kpiGrid, int row, string caption, string source)
        {
            AddKpiLabel(kpiGrid, new Label { Text = caption }, row, 0, LayoutOptions.Start, null);
            AddKpiLabel(kpiGrid, CreateBoundLabel(source + ".Target", null), row, 1, LayoutOptions.Center, -50);
            AddKpiLabel(kpiGrid, CreateBoundLabel(source + ".Achievement", null), row, 2, LayoutOptions.Center, -20);
            AddKpiLabel(kpiGrid, CreateBoundLabel(source + ".Average", "{0}%"), row, 3, LayoutOptions.Center, null);
        }

        /// <summary>
        /// The binding is one-way, so the labels only display values and never write back. A null
        /// format shows the value as it is.
        /// </summary>
        private static Label CreateBoundLabel(string path, string stringFormat)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(path, BindingMode.OneWay, stringFormat: stringFormat));
            return label;
        }

        /// <summary>
        /// The negative left margins of -50 and -20 move the Target and Sales Count cells left
        /// inside their columns. A null margin leaves the label's margin as it is. Every cell gets
        /// the baseLabelBold style before it is added.
        /// </summary>
        private void AddKpiLabel(Grid kpiGrid, Label label, int row, int column, LayoutOptions horizontalOptions, double? leftMargin)
        {
            Grid.SetRow(label, row);
            Grid.SetColumn(label, column);
            label.HorizontalOptions = horizontalOptions;
            label.Style = FindStyle("baseLabelBold");
            if (leftMargin.HasValue)
                label.Margin = new Thickness(leftMargin.Value, 0, 0, 0);
            kpiGrid.Children.Add(label);
        }

        /// <summary>
        /// Both tile views use the same TileItems source and TileItemTapCommand, so they differ
        /// only in their item template and visibility. MaxColumns 2 sets the tiles' column limit,
        /// and zero spacing with 1-unit padding packs them tightly.
        /// </summary>
        private static TileView CreateTileView()
        {
            var tileView = new TileView();
            tileView.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(1));
            tileView.SetValue(Grid.ColumnSpacingProperty, 0d);
            tileView.SetValue(Grid.RowSpacingProperty, 0d);
            tileView.SetValue(TileView.MaxColumnsProperty, 2);
            tileView.SetBinding(TileView.ItemsSourceProperty, new Binding("TileItems"));
            tileView.SetBinding(TileView.ItemTappedCommandProperty, new Binding("TileItemTapCommand"));
            tileView.BackgroundColor = Color.FromHex("#EEEEEE");
            return tileView;
        }

        /// <summary>
        /// Places the scroll view in grid row 2 across both columns and binds its visibility to the
        /// given path, which is how the caller decides which tile list shows.
        /// </summary>
        private static ScrollView CreateTileScrollView(string visibilityPath, TileView tileView)
        {
            var scrollView = new ScrollView
            {
                Margin = new Thickness(10, 5, 10, 10),
                Content = tileView
            };
            Grid.SetColumn(scrollView, 0);
            Grid.SetRow(scrollView, 2);
            Grid.SetColumnSpan(scrollView, 2);
            scrollView.SetBinding(IsVisibleProperty, new Binding(visibilityPath));
            return scrollView;
        }

        /// <summary>
        /// Shared between the carousel, which drives it, and the container in grid row 4 that
        /// displays it.
        /// </summary>
        private IndicatorView indicatorView;
        private CarouselView CarouselView;

        /// <summary>
        /// Builds one Bangla tile (MainPage.BanglaTileTemplate.cs).
        /// </summary>
        private class BanglaTileTemplateLoader
        {
            /// <summary>
            /// Page whose item-building method is called each time the template creates content.
            /// </summary>
            public MainPage root;
            /// <summary>
            /// Holds the template, tile view, scroll view, grid, absolute layout and page, in that
            /// order. LoadDataTemplate reads only root.
            /// </summary>
            public object[] parentValues;

            /// <summary>
            /// Goes one template level deeper: asks the page for a template and returns the content
            /// that template creates.
            /// </summary>
            public object LoadDataTemplate() => root.CreateMenuItemTemplate().CreateContent();
        }

        /// <summary>
        /// Builds one tile (MainPage.ItemViews.cs).
        /// </summary>
        private class TileTemplateLoader
        {
            public MainPage root;
            public object[] parentValues;

            /// <summary>
            /// Returns whatever view the page's CreateMenuItemView builds for each item.
            /// </summary>
            public object LoadDataTemplate() => root.CreateMenuItemView();
        }

        /// <summary>
        /// Builds one carousel image (MainPage.ItemViews.cs).
        /// </summary>
        private class CarouselImageTemplateLoader
        {
            public MainPage root;
            public object[] parentValues;

            /// <summary>
            /// Returns the view the page's CreateImageView builds for each carousel item.
            /// </summary>
            public object LoadDataTemplate() => root.CreateImageView();
        }
    }
}
