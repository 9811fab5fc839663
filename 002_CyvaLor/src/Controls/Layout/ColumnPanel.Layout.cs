/*
 * Works out every child's rectangle in the measure pass and replays the stored rectangles in
 * arrange, picking one of two layouts by the available width. The chosen layout also publishes
 * ColumnCount and IsVertical as outputs.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;

namespace CyvaLor.Controls.Layout {
	/// <summary>
	/// Tiles flow down a column of ColumnWidth and on into the next one when the height is used
	/// up; a ConsumeColumn tile has a column to itself. Below VerticalThreshold, with
	/// VerticalBehaviorEnabled, the tiles are stacked in one full-width column instead.
	/// </summary>
	public sealed partial class ColumnPanel
	{
		/// <summary>
		/// Width of each column and of each tile in flow mode, default 300; a ConsumeColumn tile
		/// may take its own width instead.
		/// </summary>
		public static readonly DependencyProperty ColumnWidthProperty = DependencyProperty.Register( "ColumnWidth", typeof( double ), typeof( ColumnPanel ), new PropertyMetadata( 300d ) );
		/// <summary>
		/// HorizontalMargin pads only the flow layout; its Bottom also raises the line past which a
		/// tile moves on to the next column.
		/// </summary>
		public static readonly DependencyProperty HorizontalMarginProperty = DependencyProperty.Register( "HorizontalMargin", typeof( Thickness ), typeof( ColumnPanel ), new PropertyMetadata( new Thickness( 0 ) ) );
		/// <summary>
		/// Fraction of the available width the stacked layout takes, margins included: 1.0 takes
		/// all of it, 0.5 half.
		/// </summary>
		public static readonly DependencyProperty VerticalScreenPercentProperty = DependencyProperty.Register( "VerticalScreenPercent", typeof( double ), typeof( ColumnPanel ), new PropertyMetadata( 1.0 ) );
		public static readonly DependencyProperty TileMarginProperty = DependencyProperty.Register( "TileMargin", typeof( Thickness ), typeof( ColumnPanel ), new PropertyMetadata( new Thickness( 0 ) ) );
		public static readonly DependencyProperty VerticalMarginProperty = DependencyProperty.Register( "VerticalMargin", typeof( Thickness ), typeof( ColumnPanel ), new PropertyMetadata( new Thickness( 0 ) ) );
		/// <summary>
		/// With the default 0 no available width is below it, so the panel stacks only once a
		/// threshold is set.
		/// </summary>
		public static readonly DependencyProperty VerticalThresholdProperty = DependencyProperty.Register( "VerticalThreshold", typeof( double ), typeof( ColumnPanel ), new PropertyMetadata( 0d ) );
		public static readonly DependencyProperty VerticalBehaviorEnabledProperty = DependencyProperty.Register( "VerticalBehaviorEnabled", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( true ) );
		public static readonly DependencyProperty ScrollViewerChildProperty = DependencyProperty.Register( "ScrollViewerChild", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );
		public static readonly DependencyProperty RightAlignLastColumnProperty = DependencyProperty.Register( "RightAlignLastColumn", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );
		public static readonly DependencyProperty AnimateHeightProperty = DependencyProperty.Register( "AnimateHeight", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );
		public static readonly DependencyProperty FadeAnimationMillisecondsProperty = DependencyProperty.Register( "FadeAnimationMilliseconds", typeof( int ), typeof( ColumnPanel ), new PropertyMetadata( 0 ) );
		public static readonly DependencyProperty SlideAnimationMillisecondsProperty = DependencyProperty.Register( "SlideAnimationMilliseconds", typeof( int ), typeof( ColumnPanel ), new PropertyMetadata( 0 ) );
		public static readonly DependencyProperty HeightAnimationMillisecondsProperty = DependencyProperty.Register( "HeightAnimationMilliseconds", typeof( int ), typeof( ColumnPanel ), new PropertyMetadata( 0 ) );
		/// <summary>
		/// When true, a ConsumeColumn tile is measured with unlimited width and keeps its desired
		/// width; otherwise it gets ColumnWidth like any tile.
		/// </summary>
		public static readonly DependencyProperty LetConsumeColumnDecideWidthProperty = DependencyProperty.Register( "LetConsumeColumnDecideWidth", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );
		/// <summary>
		/// Written by each measure pass: 1 when stacked, else the number of columns used.
		/// </summary>
		public static readonly DependencyProperty ColumnCountProperty = DependencyProperty.Register( "ColumnCount", typeof( int ), typeof( ColumnPanel ), new PropertyMetadata( 0 ) );
		public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register( "IsVertical", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );
		/// <summary>
		/// Rectangles keyed by child, computed during measure and applied as they stand by arrange.
		/// </summary>
		public static readonly DependencyProperty ElementArrangementsProperty = DependencyProperty.Register( "ElementArrangements", typeof( Dictionary<UIElement, Rect> ), typeof( ColumnPanel ), new PropertyMetadata( null ) );
		public static readonly DependencyProperty ControlStoryboardProperty = DependencyProperty.Register( "ControlStoryboard", typeof( Storyboard ), typeof( ColumnPanel ), new PropertyMetadata( null ) );
		public static readonly DependencyProperty ConsumeColumnProperty = DependencyProperty.RegisterAttached( "ConsumeColumn", typeof( bool ), typeof( ColumnPanel ), new PropertyMetadata( false ) );

		public double ColumnWidth {
			get { return (double)GetValue( ColumnWidthProperty ); }
			set { SetValue( ColumnWidthProperty, value ); }
		}

		/// <summary>
		/// A fresh dictionary on each pass keeps children that were removed from being arranged
		/// again.
		/// </summary>
		protected override Size MeasureOverride( Size availableSize ) {
			IsVertical = VerticalBehaviorEnabled && availableSize.Width < VerticalThreshold;
			var arrangements = new Dictionary<UIElement, Rect>();
			var size = IsVertical ? Stack( availableSize, arrangements ) : FlowInColumns( availableSize, arrangements );
			ElementArrangements = arrangements;
			return size;
		}

		/// <summary>
		/// Before the first measure the dictionary is null and nothing is arranged; finalSize is
		/// returned without changing any child's position.
		/// </summary>
		protected override Size ArrangeOverride( Size finalSize ) {
			if ( ElementArrangements != null ) {
				foreach ( var arrangement in ElementArrangements )
					arrangement.Key.Arrange( arrangement.Value );
			}
			return finalSize;
		}

		private Size Stack( Size availableSize, Dictionary<UIElement, Rect> arrangements ) {
			// Tiles fill the scaled width less both margins, floored at 0: at width 400, percent
			// 1.0, vertical margins of 10 and tile margins of 5 on each side, a tile is 400 − 20 −
			// 10 = 370 wide.
			var width = Math.Max( 0, availableSize.Width * VerticalScreenPercent - VerticalMargin.Left - VerticalMargin.Right - TileMargin.Left - TileMargin.Right );
			var y = VerticalMargin.Top;
			foreach ( var child in Children ) {
				// Infinite height lets each child take the height it needs; the next tile starts
				// below it and its top and bottom tile margins.
				child.Measure( new Size( width, double.PositiveInfinity ) );
				arrangements[child] = new Rect( VerticalMargin.Left + TileMargin.Left, y + TileMargin.Top, width, child.DesiredSize.Height );
				y += TileMargin.Top + child.DesiredSize.Height + TileMargin.Bottom;
			}
			ColumnCount = 1;
			return new Size( availableSize.Width * VerticalScreenPercent, y + VerticalMargin.Bottom );
		}

		private Size FlowInColumns( Size availableSize, Dictionary<UIElement, Rect> arrangements ) {
			// An infinite available height makes bottom infinite, so every tile stays in the first
			// column unless a consuming tile closes it.
			var bottom = availableSize.Height - HorizontalMargin.Bottom;
			double x = HorizontalMargin.Left, y = HorizontalMargin.Top, columnWidth = 0, height = 0;
			int columns = 0;
			// With height 500, no margins and three tiles 200 high, the first two sit at y 0 and
			// 200; the third would end at 600 > 500, so it starts column 2 at x 300, and the size
			// is 600 by 400.
			foreach ( var child in Children ) {
				var consume = GetConsumeColumn( child );
				child.Measure( new Size( consume && LetConsumeColumnDecideWidth ? double.PositiveInfinity : ColumnWidth, double.PositiveInfinity ) );
				var tileWidth = consume && LetConsumeColumnDecideWidth ? child.DesiredSize.Width : ColumnWidth;
				// The columnWidth > 0 test below puts a tile taller than the whole height at the
				// top of the current empty column instead of leaving that column empty.
				var tileHeight = TileMargin.Top + child.DesiredSize.Height + TileMargin.Bottom;
				// A tile that does not fit below the others, or that wants a column of its own, starts the next column.
				if ( columnWidth > 0 && ( consume || y + tileHeight > bottom ) ) {
					x += columnWidth;
					y = HorizontalMargin.Top;
					columnWidth = 0;
				}
				// columnWidth is 0 only before a column's first tile, so each column is counted
				// once.
				if ( columnWidth == 0 )
					columns++;
				arrangements[child] = new Rect( x + TileMargin.Left, y + TileMargin.Top, tileWidth, child.DesiredSize.Height );
				y += tileHeight;
				height = Math.Max( height, y );
				columnWidth = Math.Max( columnWidth, TileMargin.Left + tileWidth + TileMargin.Right );
				// A consuming tile closes its column at once, so the next tile starts a new column
				// however much room is left.
				if ( consume ) {
					x += columnWidth;
					y = HorizontalMargin.Top;
					columnWidth = 0;
				}
			}
			ColumnCount = columns;
			// columnWidth is 0 here when a consuming tile closed the last column, since x already
			// includes that column.
			return new Size( x + columnWidth + HorizontalMargin.Right, height + HorizontalMargin.Bottom );
		}
	}
}
