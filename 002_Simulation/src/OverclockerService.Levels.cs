internal sealed partial class OverclockerService {

 private void BuildLevels() {
  this._levels = new System.Collections.Generic.List<OverclockerService.OverclockerLevel>();
  foreach (uint levelId in this.PlayerData.GetLevelIds()) {
   this._levels.Add(new OverclockerService.OverclockerLevel(levelId, this.PlayerData.GetLevel(levelId).maxOverclock));
  }
  this._levels.Sort();
 }
}
