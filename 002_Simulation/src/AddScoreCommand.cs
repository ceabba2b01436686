/*
 * Stores the slot and value passed to Inject, then Execute records that value as the slot's score
 * stat and in the stats reporter. If the slot is the local player, the value is also added to the
 * score accumulator, raised by a percentage while premium is active. Execute reads only what
 * Inject stored, so Inject must run first.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;

sealed class AddScoreCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    public BattleStatsPresenter PlayerScoreService { get; set; }

    [Inject]
    public TargetingService TeamResolver { private get; set; }

    [Inject]
    public IDamageReceiver ScoreAccumulator { private get; set; }

    [Inject]
    public PremiumTimeManager ScoreMultiplierProvider { private get; set; }

    [Inject]
    public StatsReporter StatsRecorder { private get; set; }

    private SlotTimestampData _scoreData;
	public Svelto.Command.ICommand Inject (object value)
	{
		_scoreData = value as SlotTimestampData;

		return this;
	}

	public void Execute ()
	{
        PlayerScoreService.UpdateStat(_scoreData.GetSlot(), InGameStatId.Score, _scoreData.GetTimestamp());
	    StatsRecorder.SetValue(_scoreData.GetSlot(), _scoreData.GetTimestamp());

	    if (TeamResolver.IsMe(TargetType.Player, _scoreData.GetSlot()))
	    {
	        var score = _scoreData.GetTimestamp();
	        if (ScoreMultiplierProvider.IsPremium())
	        {
	            // GetValueA is used as a percentage: 20 gives a bonus of 1.2, so a base of 150
	            // becomes Math.Round(180.0) = 180 before the cast back to uint.
	            float bonus = 1f + (ScoreMultiplierProvider.GetValueA() * 0.01f);
	            score = (uint) Math.Round(_scoreData.GetTimestamp() * bonus);
	        }

            ScoreAccumulator.AddScore(score);
	    }
	}
}
