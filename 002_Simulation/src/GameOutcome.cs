/// <summary>
/// Records a game state result and whether one has been set. SetResult also marks it as set, while
/// SetHasResult can clear the flag and leave the stored result in place.
/// </summary>
internal sealed class GameOutcome {
 private bool hasResult;
 private Simulation.GameStateResult result;

 public GameOutcome()
 {
 }

 public bool IsSet()
 {
  return this.hasResult;
 }

 public bool IsNotQuit()
 {
  return this.result != Simulation.GameStateResult.Quit;
 }

 public string GetResultName()
 {
  return this.result.ToString();
 }

 public void SetHasResult(bool value)
 {
  this.hasResult = value;
 }

 public void SetResult(Simulation.GameStateResult value)
 {
  this.hasResult = true;
  this.result = value;
 }
}
