/*
 * A crosshair that adds a row of stack sprites to the base hit states. The sprites are stretched
 * horizontally in proportion to a stack count. Once a hit window has ended, that count is
 * gradually drawn back toward zero.
 */
using Svelto.ES.Legacy;
using Simulation.Hardware.Weapons;

internal sealed class AeroflakCrosshair : CrosshairController
{
	public AeroflakCrosshair(global::Simulation.Hardware.Weapons.AeroflakCrosshairInfo info, global::WeaponStateController weaponState, global::Simulation.Hardware.Weapons.CrosshairWidget widget) : base(info.Default, info.Damage, info.ShieldHit, info.NoFire, info.MoveablePart, weaponState, widget, info.OffsetAtMinAccuracy)
	{
		this.stackSprites = info.Stacks.GetComponentsInChildren<global::UISprite>();
		this.stacksDuration = info.stacksDuration;
	}

	internal override void UpdateHitState()
	{
		base.UpdateHitState();
		// The shrink starts stacksDuration minus hitDuration after hitEndTime and runs for
		// hitDuration. For example, with hitEndTime 10, stacksDuration 3 and hitDuration 1, it
		// runs from 12 to 13.
		float num = UnityEngine.Time.time - (this.hitEndTime + (this.stacksDuration - this.hitDuration));
		if (this.stackCount > 0 && num > 0f)
		{
			float t = UnityEngine.Mathf.Clamp01(num / this.hitDuration);
			// OnFire overwrites stackCount, so each later call interpolates from the already
			// reduced count rather than from the original one.
			float num2 = UnityEngine.Mathf.Lerp(0f, (float)this.stackCount, 1f - t);
			this.OnFire((int)num2);
		}
	}

	protected override void OnFire(int stacks)
	{
		this.stackCount = stacks;
		// Stacks map to a horizontal scale out of 100. For example, 50 stacks gives an x scale of
		// 0.5.
		float num = (float)stacks / 100f;
		UnityEngine.Vector3 localScale = UnityEngine.Vector3.one;
		localScale.x = num;
		for (int i = 0; i < this.stackSprites.Length; i++)
		{
			this.stackSprites[i].transform.localScale = localScale;
		}
	}

	private global::UISprite[] stackSprites;

	private float stacksDuration;

	private int stackCount;
}
