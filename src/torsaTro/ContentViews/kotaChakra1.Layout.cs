/*
 * Builds the view in code: an outer grid with four lines and corner labels wraps a 9x9 grid of
 * squares, bars and 28 stack layouts at fixed cells, each registered by name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Xamarin.Forms.Xaml.Internals;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;
using ContentView = Xamarin.Forms.ContentView;
using Rectangle = Xamarin.Forms.Shapes.Rectangle;

namespace torsaTro.ContentViews {
	public partial class kotaChakra1 : global::Xamarin.Forms.ContentView {

		private void InitializeComponent() {
			var stk = new Style(typeof(StackLayout));
			stk.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(3, 2) });
			stk.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
			stk.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			Resources = new ResourceDictionary { { "stk", stk } };

			Margin = new Thickness(10);
			VerticalOptions = LayoutOptions.FillAndExpand;
			LayoutChanged += ContentView_LayoutChanged;

			Brush black = new SolidColorBrush(Color.Black);
			double microFont = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

			outerGrid = new Grid { VerticalOptions = LayoutOptions.Center };

			l1 = new Line { Stroke = black, StrokeThickness = 1 };
			l2 = new Line { Stroke = black, StrokeThickness = 1 };
			l3 = new Line { Stroke = black, StrokeThickness = 1 };
			l4 = new Line { Stroke = black, StrokeThickness = 1 };
			outerGrid.Children.Add(l1);
			outerGrid.Children.Add(l2);
			outerGrid.Children.Add(l3);
			outerGrid.Children.Add(l4);

			outerGrid.Children.Add(new Label {
				Text = "N.E.",
				FontSize = microFont,
				Margin = new Thickness(0, -10, 0, 0)
			});
			outerGrid.Children.Add(new Label {
				Text = "S.E.",
				FontSize = microFont,
				Margin = new Thickness(0, -10, 0, 0),
				HorizontalOptions = LayoutOptions.End,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Start
			});
			outerGrid.Children.Add(new Label {
				Text = "S.W.",
				FontSize = microFont,
				Margin = new Thickness(0, 0, 0, -10),
				VerticalOptions = LayoutOptions.End,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.End,
				HorizontalOptions = LayoutOptions.End
			});
			outerGrid.Children.Add(new Label {
				Text = "N.W.",
				FontSize = microFont,
				Margin = new Thickness(0, 0, 0, -10),
				VerticalOptions = LayoutOptions.End,
				VerticalTextAlignment = TextAlignment.End,
				HorizontalTextAlignment = TextAlignment.Start
			});

			mainGrid = new Grid {
				Margin = new Thickness(5),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			for (int index = 0; index < 9; index++) {
				mainGrid.RowDefinitions.Add(new RowDefinition());
			}
			for (int index = 0; index < 9; index++) {
				mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
			}

			mainGrid.Children.Add(Place(new Rectangle { Stroke = black, StrokeThickness = 2 }, 1, 1, 7, 7));
			mainGrid.Children.Add(Place(new Rectangle { Stroke = black, StrokeThickness = 2 }, 2, 2, 5, 5));
			mainGrid.Children.Add(Place(VerticalBar(black), 0, 4, 3, 1));
			mainGrid.Children.Add(Place(VerticalBar(black), 0, 5, 3, 1));
			mainGrid.Children.Add(Place(VerticalBar(black), 6, 4, 3, 1));
			mainGrid.Children.Add(Place(VerticalBar(black), 6, 5, 3, 1));
			mainGrid.Children.Add(Place(HorizontalBar(black), 4, 0, 1, 3));
			mainGrid.Children.Add(Place(HorizontalBar(black), 5, 0, 1, 3));
			mainGrid.Children.Add(Place(HorizontalBar(black), 4, 6, 1, 3));
			mainGrid.Children.Add(Place(HorizontalBar(black), 5, 6, 1, 3));
			mainGrid.Children.Add(Place(new Rectangle {
				Stroke = black,
				Fill = new SolidColorBrush(Color.White),
				StrokeThickness = 2
			}, 3, 3, 3, 3));

			var stackStyle = (Style)Resources["stk"];

			stkNak1 = NakStack(stackStyle, 0, 0, LayoutOptions.End, LayoutOptions.End);
			stkNak1.Margin = new Thickness(0);
			stkNak2 = NakStack(stackStyle, 1, 1, LayoutOptions.Center, LayoutOptions.Center);
			stkNak2.Margin = new Thickness(2);
			stkNak3 = NakStack(stackStyle, 2, 2, LayoutOptions.Start, LayoutOptions.Start);
			Grid.SetColumnSpan(stkNak3, 2);
			stkNak4 = NakStack(stackStyle, 3, 4, LayoutOptions.Center, LayoutOptions.Center);
			stkNak5 = NakStack(stackStyle, 2, 4, LayoutOptions.Center, LayoutOptions.End);
			stkNak6 = NakStack(stackStyle, 1, 4, LayoutOptions.Center, LayoutOptions.End);
			stkNak7 = NakStack(stackStyle, 0, 4, LayoutOptions.Center, LayoutOptions.End);
			stkNak8 = NakStack(stackStyle, 0, 8, LayoutOptions.Start, LayoutOptions.End);
			stkNak8.Margin = new Thickness(0);
			stkNak9 = NakStack(stackStyle, 1, 7, LayoutOptions.Center, LayoutOptions.Center);
			stkNak10 = NakStack(stackStyle, 2, 6, LayoutOptions.Center, LayoutOptions.Center);
			stkNak11 = NakStack(stackStyle, 4, 5, LayoutOptions.Center, LayoutOptions.Center);
			stkNak12 = NakStack(stackStyle, 4, 6, LayoutOptions.Center, LayoutOptions.Center);
			stkNak13 = NakStack(stackStyle, 4, 7, LayoutOptions.Center, LayoutOptions.Center);
			stkNak14 = NakStack(stackStyle, 4, 8, LayoutOptions.Center, LayoutOptions.Center);
			stkNak15 = NakStack(stackStyle, 8, 8, LayoutOptions.Center, LayoutOptions.Center);
			stkNak15.Margin = new Thickness(0);
			stkNak16 = NakStack(stackStyle, 7, 7, LayoutOptions.Center, LayoutOptions.Center);
			stkNak17 = NakStack(stackStyle, 6, 6, LayoutOptions.Center, LayoutOptions.Center);
			stkNak18 = NakStack(stackStyle, 5, 4, LayoutOptions.Center, LayoutOptions.Center);
			stkNak19 = NakStack(stackStyle, 6, 4, LayoutOptions.Center, LayoutOptions.Center);
			stkNak20 = NakStack(stackStyle, 7, 4, LayoutOptions.Center, LayoutOptions.Center);
			stkNak21 = NakStack(stackStyle, 8, 4, LayoutOptions.Center, LayoutOptions.Center);
			stkNak22 = NakStack(stackStyle, 8, 0, LayoutOptions.Start, LayoutOptions.Start);
			Grid.SetColumnSpan(stkNak22, 2);
			stkNak22.Margin = new Thickness(0);
			stkNak23 = NakStack(stackStyle, 7, 1, LayoutOptions.Center, LayoutOptions.Center);
			stkNak24 = NakStack(stackStyle, 6, 2, LayoutOptions.Start, LayoutOptions.Start);
			Grid.SetColumnSpan(stkNak24, 2);
			stkNak25 = NakStack(stackStyle, 4, 3, LayoutOptions.Center, LayoutOptions.Center);
			stkNak26 = NakStack(stackStyle, 4, 2, LayoutOptions.Center, LayoutOptions.Center);
			stkNak27 = NakStack(stackStyle, 4, 1, LayoutOptions.Center, LayoutOptions.Center);
			stkNak28 = NakStack(stackStyle, 4, 0, LayoutOptions.Center, LayoutOptions.Center);

			var stacks = new[] {
				stkNak1, stkNak2, stkNak3, stkNak4, stkNak5, stkNak6, stkNak7,
				stkNak8, stkNak9, stkNak10, stkNak11, stkNak12, stkNak13, stkNak14,
				stkNak15, stkNak16, stkNak17, stkNak18, stkNak19, stkNak20, stkNak21,
				stkNak22, stkNak23, stkNak24, stkNak25, stkNak26, stkNak27, stkNak28
			};
			foreach (var stack in stacks) {
				mainGrid.Children.Add(stack);
			}

			outerGrid.Children.Add(mainGrid);
			Content = outerGrid;

			INameScope names = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, names);
			void AddName(string name, Element element) {
				names.RegisterName(name, element);
				if (element.StyleId == null) {
					element.StyleId = name;
				}
			}
			AddName("outerGrid", outerGrid);
			AddName("l1", l1);
			AddName("l2", l2);
			AddName("l3", l3);
			AddName("l4", l4);
			AddName("mainGrid", mainGrid);
			for (int index = 0; index < stacks.Length; index++) {
				AddName("stkNak" + (index + 1), stacks[index]);
			}
		}

		/// <summary>
		/// Sets all four grid attached properties and returns the same view, so placement can wrap
		/// a constructor inline. Spans default to 1.
		/// </summary>
		private static T Place<T>(T view, int row, int column, int rowSpan = 1, int columnSpan = 1) where T : View {
			Grid.SetRow(view, row);
			Grid.SetColumn(view, column);
			Grid.SetRowSpan(view, rowSpan);
			Grid.SetColumnSpan(view, columnSpan);
			return view;
		}

		/// <summary>
		/// Fills a 2-unit-wide strip at the left edge of its cell, so spanning several rows draws a
		/// vertical line.
		/// </summary>
		private static Rectangle VerticalBar(Brush fill) {
			return new Rectangle {
				Fill = fill,
				WidthRequest = 2,
				HorizontalOptions = LayoutOptions.Start
			};
		}

		private static Rectangle HorizontalBar(Brush fill) {
			return new Rectangle {
				Fill = fill,
				HeightRequest = 2,
				VerticalOptions = LayoutOptions.Start
			};
		}

		/// <summary>
		/// Each stack starts with span 1. The builder widens some stacks afterwards with
		/// Grid.SetColumnSpan.
		/// </summary>
		private static StackLayout NakStack(Style style, int row, int column, LayoutOptions horizontal, LayoutOptions vertical) {
			var stack = new StackLayout {
				Style = style,
				HorizontalOptions = horizontal,
				VerticalOptions = vertical
			};
			return Place(stack, row, column);
		}
	}
}
