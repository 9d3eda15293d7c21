using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace ShotDuel.Tests
{
	// The device's finger reaches the game's InputNoTouchManager, which every screen and the match read.
	public class InputTests
	{
		class Recorder : MonoBehaviour
		{
			public List<InputInterface.GestureType> gestures = new List<InputInterface.GestureType>();
			public Vector2 tap;
			public InputInterface.SlideInfo slide;
			void Update()
			{
				InputInterface input = Court.GetTouchManager();
				gestures.Add(input.GetGestureType());
				if (input.GetGestureType() == InputInterface.GestureType.Tap) tap = input.GetTapPosition();
				if (input.GetGestureType() == InputInterface.GestureType.Slide) slide = input.GetSlideInfo();
			}
		}

		static Recorder Record()
		{
			Phone.Start();
			GameObject go = new GameObject("recorder");
			Recorder r = go.AddComponent<Recorder>();
			Engine.Frame();
			return r;
		}

		[Fact]
		public void TapIsSeenAsTapAtItsPoint()
		{
			Recorder r = Record();
			Device.Tap(100, 200);
			Object.DestroyImmediate(r.gameObject);
			Assert.Contains(InputInterface.GestureType.InitGesture, r.gestures);
			// A tap is reported on one frame only, not again on each frame after the finger lifts.
			Assert.Single(r.gestures.FindAll(g => g == InputInterface.GestureType.Tap));
			Assert.Equal(new Vector2(100, 200), r.tap);
		}

		[Fact]
		public void DragLongerThan30PixelsIsASlideWithItsEnds()
		{
			Recorder r = Record();
			Device.Drag(300, 300, 300, 500, 0.3f);
			Object.DestroyImmediate(r.gameObject);
			Assert.Contains(InputInterface.GestureType.Sliding, r.gestures);
			Assert.DoesNotContain(InputInterface.GestureType.Tap, r.gestures);
			Assert.Equal(new Vector2(300, 300), r.slide.initSlide);
			Assert.Equal(new Vector2(300, 500), r.slide.endSlide);
		}
	}
}
