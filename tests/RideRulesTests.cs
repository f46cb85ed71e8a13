// The rules under riding: points and flips, the finish ads and best results, Bezier sampling, explosions, sounds,
// music fades and turn counting.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RideRulesTests : GameTest
{
	/// <summary>
	/// Two vectors count as equal when their distance is under 0.001.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual);
	}

	/// <summary>
	/// Activates the object and all its children, then returns the same component so creation and
	/// activation can be chained.
	/// </summary>
	static T Live<T>(T part) where T : Component
	{
		part.gameObject.SetActiveRecursively(true);
		return part;
	}

	[Fact]
	public void PointsCountOnlyBonusesUnderTenSecondsAndFlipsOnlyWhileTheClockRuns()
	{
		StartLevel(0);
		Controller c = Controller.sharedController;
		c.distanceBonus = 2;
		c.distanceTime = 10f;
		// Two bonuses give 50 points, 25 each; at 10 seconds only the bonuses count, while at 10.5
		// seconds floor(100 - 10.5) = 89 is added, and at 150 seconds the time part adds nothing.
		Assert.Equal(50, c.Points);
		c.distanceTime = 10.5f;
		Assert.Equal(89 + 50, c.Points);
		c.distanceTime = 150f;
		Assert.Equal(50, c.Points);
		c.distanceTime = 20f;
		// A flip before the start trigger leaves the clock at 20; after the start line, Flip(2)
		// takes 2 seconds per turn, 20 - 2 × 2 = 16.
		c.Flip(1);
		Assert.Equal(20f, c.distanceTime);
		c.pointStart.gameObject.SendMessage("OnTriggerEnter", c.bike.collider);
		c.Flip(2);
		Assert.Equal(16f, c.distanceTime);
	}

	[Theory]
	[InlineData(1, 0, 0, false)]
	[InlineData(3, 1, 0, true)]
	[InlineData(4, 1, 3, false)]
	[InlineData(4, 0, 2, true)]
	public void FinishShowsFullScreenAdByTheLaunchCountRule(int launch, int finishes, int finishedLevels, bool ad)
	{
		StartLevel(0);
		GSApp.LaunchCount = launch;
		FullScreenAd.finishCount = finishes;
		App.numberOfFinishedLevels = finishedLevels;
		Controller c = Controller.sharedController;
		c.pointFinish.gameObject.SendMessage("OnTriggerEnter", c.bike.collider);
		Assert.Equal("Finish", Ride.Panel());
		Assert.Equal(ad, Logged("AppLovin.ShowInterstitial()"));
		Assert.Equal(finishedLevels + 1, App.numberOfFinishedLevels);
	}

	[Fact]
	public void LevelPassKeepsTheBestTimeAndTheMostBonuses()
	{
		LevelInfo level = new LevelInfo { name = "L", openFeintID = "rule" };
		// Pass takes the time, points, bonus count and taken bonuses; the slower second run keeps
		// 20 and 80 and keeps 2 taken bonuses, while the faster third run replaces the time and
		// the points, even though its 70 points are fewer.
		level.Pass(20f, 80, 3, 2);
		level.Pass(25f, 90, 3, 1);
		Assert.Equal(20f, level.Time);
		Assert.Equal(80, level.Points);
		Assert.Equal(2, level.TakedBonusCount);
		level.Pass(15f, 70, 4, 3);
		Assert.Equal(15f, level.Time);
		Assert.Equal(70, level.Points);
		Assert.Equal(3, level.TakedBonusCount);
		Assert.Equal(4, level.BonusCount);
	}

	[Fact]
	public void BezierEvaluatesSamplesAndCleansTheTrack()
	{
		Bezier bezier = Scenes.Make<Bezier>("Track", null);
		// The seven points form two cubic segments that share p[3]; segment 0 at t = 0.5 is (p0 +
		// 3p1 + 3p2 + p3) / 8, giving y = (0 + 6 + 6 + 0) / 8 = 1.5 and z = (0 + 30 + 60 + 30) / 8
		// = 15.
		Vector3[] p = { new Vector3(0, 0, 0), new Vector3(0, 2, 10), new Vector3(0, 2, 20), new Vector3(0, 0, 30),
			new Vector3(0, -2, 40), new Vector3(0, -2, 50), new Vector3(0, 0, 60) };
		bezier.points = (Vector3[])p.Clone();
		Near(p[0], bezier.Evaluate(0, 0f));
		Near(new Vector3(0, 1.5f, 15), bezier.Evaluate(0, 0.5f));
		Near(p[6], bezier.Evaluate(1, 1f));

		// The samples run from p0 to p6, and the joint p3 appears twice in a row, once as the end
		// of segment 0 and once as the start of segment 1.
		Vector3[] points = bezier.GetPoints(5f);
		Near(p[0], points[0]);
		Near(p[6], points[points.Length - 1]);
		int middle = System.Array.FindIndex(points, v => (v - p[3]).magnitude < 0.001f);
		Near(p[3], points[middle + 1]);
		Assert.True(middle >= 2);

		Near(bezier.Evaluate(0, 0.1f), bezier.GetPylonsPoints(5f)[0]);

		// The spline interleaves each position with a unit direction; the first direction points
		// from p0 towards segment 0 at t = 0.05.
		Vector3[] spline = bezier.GetSpline2(5f);
		Assert.Equal(0, spline.Length % 2);
		Near(p[0], spline[0]);
		Near((bezier.Evaluate(0, 0.05f) - p[0]).normalized, spline[1]);
		Near(p[6], spline[spline.Length - 2]);
		for (int i = 1; i < spline.Length; i += 2)
			Assert.InRange(spline[i].magnitude, 0.999f, 1.001f);

		// Clean gives every point the first point's x and y and spaces z evenly from 0 to 100, so
		// five points land at z = 0, 25, 50, 75 and 100.
		bezier.points = new[] { new Vector3(1, 2, 0), new Vector3(5, 0, 37), new Vector3(0, 9, 50), new Vector3(3, 3, 61), new Vector3(0, 0, 100) };
		bezier.Clean();
		for (int i = 0; i < 5; i++)
			Near(new Vector3(1, 2, 25 * i), bezier.points[i]);
	}

	[Fact]
	public void ExplosiveNeedsAnImpactOverFourAndDontDieOnlyPushes()
	{
		ParticleEmitter blast = Scenes.Make<ParticleEmitter>("Blast", null);
		blast.gameObject.AddComponent<ParticleAnimator>();
		Scenes.Asset(blast);
		Explosive quiet = Scenes.Make<Explosive>("Quiet", null);
		quiet.dontDie = true;
		Explosive other = Scenes.Make<Explosive>("Other", null, 0, 0, 3);
		Rigidbody crate = Scenes.Make<Rigidbody>("Crate", null, 0, 0, -3);
		foreach (Component o in new Component[] { quiet, other, crate }) {
			o.gameObject.AddComponent<BoxCollider>();
			if (o is Explosive e)
				e.emitterSource = blast;
			Live(o);
		}
		PlayerLoop.Frame();
		// An impact of magnitude 4 leaves the barrel whole, while 4.1 sets it off, so the impact
		// must be strictly above 4.
		quiet.gameObject.SendMessage("OnCollisionEnter", new Collision { impactForceSum = new Vector3(0, 4, 0) });
		PlayerLoop.Frame();
		Assert.True(quiet);
		quiet.gameObject.SendMessage("OnCollisionEnter", new Collision { impactForceSum = new Vector3(0, 4.1f, 0) });
		PlayerLoop.Frame();
		Assert.False(quiet);
		// The crate behind the barrel is pushed away along negative z, and the other explosive
		// still exists 1.5 seconds later.
		Assert.True(crate.velocity.z < 0f);
		PlayerLoop.Seconds(1.5f);
		Assert.True(other);
	}

	[Fact]
	public void SoundQueueKeepsFiveSourcesAndTheSixthSoundReusesTheOldest()
	{
		AudioClip[] clips = new AudioClip[6];
		for (int i = 0; i < 6; i++)
			clips[i] = new AudioClip("s" + i);
		// The first source played becomes the oldest; the sixth sound reuses it with the new clip
		// and position, and the source of clip 1 moves to the head of the queue.
		SoundQueue.PlayClipAtPoint(clips[0], Vector3.zero);
		AudioSource oldest = SoundQueue.Instance.sources.Peek();
		for (int i = 1; i < 6; i++)
			SoundQueue.PlayClipAtPoint(clips[i], new Vector3(i, 0, 0));
		Assert.Equal(5, SoundQueue.Instance.sources.Count);
		Assert.Equal(5, SoundQueue.Instance.GetComponentsInChildren<AudioSource>().Length);
		Assert.Same(clips[5], oldest.clip);
		Assert.True(oldest.isPlaying);
		Assert.Equal(new Vector3(5, 0, 0), oldest.transform.position);
		Assert.Same(clips[1], SoundQueue.Instance.sources.Peek().clip);
	}

	[Fact]
	public void MusicFadesTheNewTrackInAndTheOldOutAndMusicOffFadesOut()
	{
		// The 60-second clips cannot end during the test; after 1.1 seconds the fade-in has
		// brought the volume to about half.
		AudioClip first = new AudioClip("first", 60f), second = new AudioClip("second", 60f);
		Music.PlayMusic(first);
		PlayerLoop.Seconds(1.1f);
		AudioSource[] sources = Music.Instance.GetComponents<AudioSource>();
		Assert.Single(sources);
		Assert.InRange(sources[0].volume, 0.5f, 0.53f);
		// During the cross-fade both sources exist; after 1.1 seconds in all, only the new track's
		// source remains.
		Music.PlayMusic(second);
		PlayerLoop.Seconds(0.5f);
		Assert.Equal(2, Music.Instance.GetComponents<AudioSource>().Length);
		PlayerLoop.Seconds(0.6f);
		sources = Music.Instance.GetComponents<AudioSource>();
		Assert.Single(sources);
		Assert.Same(second, sources[0].clip);
		Assert.InRange(sources[0].volume, 0.5f, 0.53f);

		// Turning music off fades the remaining source down to volume 0 while leaving its
		// component in place.
		UserPrefs.MusicEnabled = false;
		Music.NeedUpdate();
		PlayerLoop.Seconds(1.1f);
		Assert.True(sources[0]);
		Assert.True(sources[0].volume <= 0f);
	}

	[Theory]
	[InlineData(30f, 13, 0, "Flip x1")]
	[InlineData(-30f, 25, 0, "Flip x2")]
	[InlineData(30f, 11, 0, null)]
	[InlineData(30f, 14, 7, null)]
	public void RotationDetectorCountsFullTurnsEitherWaySinceTheLastReset(float step, int frames, int resetAt, string shown)
	{
		RotationDetector detector = Live(Scenes.Make<RotationDetector>("Bike", null));
		// One frame lets the detector start from the unrotated pose before any turning.
		PlayerLoop.Frame();
		List<string> notes = new List<string>();
		System.Action<string> note = notes.Add;
		Messenger<string>.AddListener("Notification", note);
		for (int i = 1; i <= frames; i++) {
			detector.transform.rotation = Quaternion.AngleAxis(step * i, Vector3.right);
			PlayerLoop.Frame();
			if (i == resetAt)
				detector.Reset();
		}
		// The final Reset runs while the listener is still attached, so a note raised at that
		// point is still recorded.
		detector.Reset();
		Messenger<string>.RemoveListener("Notification", note);
		Assert.Equal(shown == null ? new string[0] : new[] { shown }, notes);
	}
}
