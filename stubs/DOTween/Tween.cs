// Stand-in for the DOTween tween library (DG.Tweening): the base of every tween. It owns the
// playhead: the delay, then loops of Duration seconds, each drawn by the subclass's Render.
namespace DG.Tweening
{
	public abstract class Tween
	{
		const double Epsilon = 1e-5;

		internal UnityEngine.Object target;
		internal bool hasTarget;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool killed;
		internal bool nested;

		double delayLeft = -1;
		double loopPosition;
		internal int loopIndex;
		internal bool started;
		internal bool finished;

		protected Tween(UnityEngine.Object target)
		{
			this.target = target;
			hasTarget = !ReferenceEquals(target, null);
			DOTween.Add(this);
		}

		// The length of one loop.
		internal abstract double Duration { get; }

		// The whole length when placed in a sequence (an endless tween counts one loop there).
		internal double FullDuration {
			get { return delay + Duration * (loops > 1 ? loops : 1); }
		}

		// True when the tween's target has been destroyed.
		internal bool TargetGone {
			get { return hasTarget && target == null; }
		}

		// Reads start values when the tween first plays (after its delay).
		internal virtual void Startup()
		{
		}

		// Draws the tween at a position inside the current loop.
		internal abstract void Render(double position);

		// Called when a new loop begins.
		internal virtual void BeginLoop()
		{
		}

		// A top-level tween's frame: killed quietly when its target is gone; OnComplete at its end.
		internal void Update(float deltaTime)
		{
			if (TargetGone) {
				killed = true;
				return;
			}
			bool end = Advance(deltaTime);
			if (end && !killed) {
				killed = true;
				DOTween.Fire(onComplete);
			}
		}

		// Moves the playhead on by dt seconds. Returns true when it reaches the end of its last loop.
		internal bool Advance(double dt)
		{
			if (finished) {
				return false;
			}
			if (delayLeft < 0) {
				delayLeft = delay;
			}
			if (delayLeft > 0) {
				double used = dt < delayLeft ? dt : delayLeft;
				delayLeft -= used;
				dt -= used;
				if (delayLeft > Epsilon) {
					return false;
				}
				delayLeft = 0;
			}
			if (!started) {
				started = true;
				Startup();
				BeginLoop();
			}
			double d = Duration;
			if (d <= Epsilon) {
				Render(d);
				finished = true;
				return true;
			}
			for (int guard = 0; guard < 10000; guard++) {
				double room = d - loopPosition;
				if (dt + Epsilon < room) {
					loopPosition += dt;
					Render(loopPosition);
					return false;
				}
				dt -= room;
				loopPosition = d;
				Render(d);
				if (killed) {
					return false;
				}
				if (loops >= 0 && loopIndex + 1 >= (loops > 1 ? loops : 1)) {
					finished = true;
					return true;
				}
				loopIndex++;
				loopPosition = 0;
				BeginLoop();
			}
			return false;
		}

		// Back to the beginning, as a sequence does with its parts when it starts a new loop.
		internal virtual void Rewind()
		{
			loopIndex = 0;
			loopPosition = 0;
			delayLeft = -1;
			finished = false;
		}

		// Stops the tween; with complete, it first jumps to its end and fires OnComplete.
		public void Kill(bool complete = false)
		{
			if (killed) {
				return;
			}
			killed = true;
			DOTween.Remove(this);
			if (complete && !TargetGone) {
				if (!started) {
					started = true;
					Startup();
				}
				if (loops >= 0) {
					loopIndex = loops > 1 ? loops - 1 : 0;
					Render(Duration);
				}
				DOTween.Fire(onComplete);
			}
		}
	}
}
