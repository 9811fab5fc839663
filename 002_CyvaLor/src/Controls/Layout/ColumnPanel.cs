/*
 * Declares the settings of a Panel that arranges its children in columns: margins, vertical-mode
 * threshold and switch, animation durations, the column count, a child-to-rectangle map, a
 * storyboard and a per-element ConsumeColumn flag. Each instance property is a thin wrapper over
 * GetValue and SetValue, so values from XAML, bindings and styles all land in the same
 * dependency-property store. ConsumeColumn is an attached property, read and written on the
 * elements themselves rather than on the panel.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Xaml.Media.Animation;

namespace CyvaLor.Controls.Layout {
	using System;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using VisualStateManager = Windows.UI.Xaml.VisualStateManager;
	using Windows.Foundation.Collections;
	using System.Collections.Generic;

	public sealed partial class ColumnPanel : Panel
	{

		public Thickness HorizontalMargin {
			// Thickness is a struct, so the getter returns a copy; changing a side on that copy
			// has no effect on the panel until the whole value is assigned back.
			get { return (Thickness)GetValue( HorizontalMarginProperty ); }
			set { SetValue( HorizontalMarginProperty, value ); }
		}

		public double VerticalScreenPercent {
			get { return (double)GetValue( VerticalScreenPercentProperty ); }
			set { SetValue( VerticalScreenPercentProperty, value ); }
		}

		public Thickness TileMargin {
			get { return (Thickness)GetValue( TileMarginProperty ); }
			set { SetValue( TileMarginProperty, value ); }
		}

		public Thickness VerticalMargin {
			get { return (Thickness)GetValue( VerticalMarginProperty ); }
			set { SetValue( VerticalMarginProperty, value ); }
		}

		public double VerticalThreshold {
			get { return (double)GetValue( VerticalThresholdProperty ); }
			set { SetValue( VerticalThresholdProperty, value ); }
		}

		public bool VerticalBehaviorEnabled {
			get { return (bool)GetValue( VerticalBehaviorEnabledProperty ); }
			set { SetValue( VerticalBehaviorEnabledProperty, value ); }
		}

		public bool ScrollViewerChild {
			get { return (bool)GetValue( ScrollViewerChildProperty ); }
			set { SetValue( ScrollViewerChildProperty, value ); }
		}

		public bool RightAlignLastColumn {
			get { return (bool)GetValue( RightAlignLastColumnProperty ); }
			set { SetValue( RightAlignLastColumnProperty, value ); }
		}

		public bool AnimateHeight {
			get { return (bool)GetValue(AnimateHeightProperty); }
			set { SetValue(AnimateHeightProperty, value); }
		}

		/// <summary>
		/// Durations are whole milliseconds held as int, so a fraction of a millisecond cannot be
		/// stored.
		/// </summary>
		public int FadeAnimationMilliseconds {
			get { return (int)GetValue( FadeAnimationMillisecondsProperty ); }
			set { SetValue( FadeAnimationMillisecondsProperty, value ); }
		}

		public int SlideAnimationMilliseconds {
			get { return (int)GetValue( SlideAnimationMillisecondsProperty ); }
			set { SetValue( SlideAnimationMillisecondsProperty, value ); }
		}

		public int HeightAnimationMilliseconds {
			get { return (int)GetValue(HeightAnimationMillisecondsProperty); }
			set { SetValue(HeightAnimationMillisecondsProperty, value); }
		}

		public bool LetConsumeColumnDecideWidth {
			get { return (bool)GetValue( LetConsumeColumnDecideWidthProperty ); }
			set { SetValue( LetConsumeColumnDecideWidthProperty, value ); }
		}

		/// <summary>
		/// Unboxed as int by the provider. The panel does not check or clamp the range.
		/// </summary>
		public int ColumnCount {
			get { return (int)GetValue( ColumnCountProperty ); }
			set { SetValue( ColumnCountProperty, value ); }
		}

		public bool IsVertical {
			get { return (bool)GetValue(IsVerticalProperty); }
			set { SetValue(IsVerticalProperty, value); }
		}

		/// <summary>
		/// The dictionary is held by reference, so adding or changing entries in it does not go
		/// through SetValue and raises no property change; only assigning a new dictionary does.
		/// </summary>
		public Dictionary<UIElement, Rect> ElementArrangements {
			get { return (Dictionary<UIElement, Rect>)GetValue(ElementArrangementsProperty); }
			set { SetValue(ElementArrangementsProperty, value); }
		}

		public Storyboard ControlStoryboard {
			get { return (Storyboard)GetValue( ControlStoryboardProperty ); }
			set { SetValue( ControlStoryboardProperty, value ); }
		}

		/// <summary>
		/// The cast to Boolean throws if obj holds a non-bool under this property, and a null obj
		/// throws NullReferenceException before any lookup.
		/// </summary>
		public static Boolean GetConsumeColumn(DependencyObject obj) {
			return (Boolean)obj.GetValue(ColumnPanel.ConsumeColumnProperty);
		}

		/// <summary>
		/// The boxed bool is stored on obj itself, so each element carries its own flag whichever
		/// panel it sits in.
		/// </summary>
		public static void SetConsumeColumn(DependencyObject obj, Boolean value) {
			obj.SetValue(ColumnPanel.ConsumeColumnProperty, value);
		}
	}
}
