/// <summary>
/// Projects to the newer value, while Move adds the value into Y[index] and marks that entry
/// touched.
/// </summary>
internal sealed class LatestValueMerger : MergeStrategy {
 public override double Project(double current, double next) {
  return next;
 }

 public override void Move(AccumulatorBuffer buffer, int index, double value) {
  buffer.Y[index] += value;
  buffer.TouchedY[index] = true;
 }
}
