// Stand-in for the DOTween tween library (DG.Tweening): a timeline of tweens, intervals and
// callbacks. Parts play in order (Join alongside the one before), callbacks fire when reached, and
// each new loop starts the parts over. A part whose target is destroyed drops out quietly.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		const double Epsilon = 1e-5;

		sealed class Part
		{
			public double at;
			public Tween tween;
			public TweenCallback callback;
			public double played;
			public bool done;
		}

		readonly List<Part> parts = new List<Part>();
		double duration;
		double lastInsert;

		internal Sequence(UnityEngine.Object target = null)
			: base(target)
		{
		}

		internal override double Duration {
			get { return duration; }
		}

		public Sequence Append(Tween t)
		{
			return Insert(duration, t);
		}

		public Sequence Join(Tween t)
		{
			return Insert(lastInsert, t);
		}

		public Sequence AppendInterval(float interval)
		{
			duration += interval;
			return this;
		}

		public Sequence PrependInterval(float interval)
		{
			foreach (Part p in parts) {
				p.at += interval;
			}
			lastInsert += interval;
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			Add(new Part { at = duration, callback = callback });
			return this;
		}

		Sequence Insert(double at, Tween t)
		{
			if (t == null || t == this || t.nested || t.killed) {
				return this;
			}
			t.nested = true;
			DOTween.Remove(t);
			Add(new Part { at = at, tween = t });
			lastInsert = at;
			duration = Math.Max(duration, at + t.FullDuration);
			return this;
		}

		// Keeps the parts ordered by time, in the order they were added among equal times.
		void Add(Part part)
		{
			int i = parts.Count;
			while (i > 0 && parts[i - 1].at > part.at) {
				i--;
			}
			parts.Insert(i, part);
		}

		internal override void Render(double position)
		{
			for (int i = 0; i < parts.Count && !killed; i++) {
				Part p = parts[i];
				if (p.done || p.at > position + Epsilon) {
					continue;
				}
				if (p.callback != null) {
					p.done = true;
					DOTween.Fire(p.callback);
					continue;
				}
				Tween t = p.tween;
				if (t.killed || t.TargetGone) {
					p.done = true;
					continue;
				}
				double reached = Math.Min(position - p.at, t.FullDuration);
				if (reached < 0) {
					reached = 0;
				}
				double step = reached - p.played;
				p.played = reached;
				if (t.Advance(step < 0 ? 0 : step)) {
					p.done = true;
					DOTween.Fire(t.onComplete);
				}
			}
		}

		internal override void BeginLoop()
		{
			for (int i = parts.Count - 1; i >= 0; i--) {
				Part p = parts[i];
				p.done = false;
				p.played = 0;
				if (p.tween != null && !p.tween.killed && !p.tween.TargetGone) {
					p.tween.Rewind();
				}
			}
		}

		internal override void Rewind()
		{
			base.Rewind();
			BeginLoop();
		}
	}
}
