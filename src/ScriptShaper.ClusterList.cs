internal sealed partial class ScriptShaper
{
    private sealed partial class ClusterList
    {
        /// <summary>
        /// Records the output position of a base (a) and of the pre mark written before it (b).
        /// Spans past the capacity given at construction are dropped.
        /// </summary>
        public void AddSpan(int a, int b)
        {
            if (this.Count >= this.capacity)
            {
                return;
            }

            ScriptShaper.ClusterSpan span = new ScriptShaper.ClusterSpan();
            span.StartIndex = a;
            span.EndIndex = b;
            this.Spans.Add(span);
            this.Count++;
        }
    }
}
