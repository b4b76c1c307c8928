/// <summary>
/// Keeps an adaptive Huffman-style tree over a symbols in 2a array slots: slot 1 is the root,
/// internal slot i has children 2i and 2i+1, slots a to 2a-1 start as the leaves of symbols 0 to
/// a-1, and slot 0 stays at weight 0. LeafIndex tracks each symbol's current leaf slot. Increment
/// raises a leaf and its ancestors, swapping nodes so that higher weights stay in lower slots.
/// </summary>
internal sealed class AdaptiveHuffmanTree {
  public struct HuffmanNode {
    public short Parent;
    public short Left;
    public short Right;
    public short Symbol;
    public int Weight;
  }

  public AdaptiveHuffmanTree.HuffmanNode[] Nodes;
  public short[] LeafIndex;
  private int symbolCount;

  public AdaptiveHuffmanTree(int a) {
    this.symbolCount = a;
    // Only alphabets strictly between 257 and 512 take the biased start below, and the value only
    // acts as a flag here; for a = 300, BitLength(43) is 6, which is nonzero.
    int num1 = a > 257 && a < 512 ? AdaptiveHuffmanTree.BitLength(a - 257) : 0;
    this.LeafIndex = new short[a];
    int num2 = 2 * a;
    this.Nodes = new AdaptiveHuffmanTree.HuffmanNode[num2];
    for (int num3 = 0; num3 < num2; ++num3)
      this.Nodes[num3] = new AdaptiveHuffmanTree.HuffmanNode();
    for (int index = 2; index < num2; ++index) {
      this.Nodes[index].Parent = (short) (index / 2);
      this.Nodes[index].Weight = 1;
    }
    for (int index = 1; index < a; ++index) {
      this.Nodes[index].Left = (short) (2 * index);
      this.Nodes[index].Right = (short) (2 * index + 1);
    }
    for (int index = 0; index < a; ++index) {
      this.Nodes[index].Symbol = (short) -1;
      this.Nodes[a + index].Symbol = (short) index;
      this.Nodes[a + index].Left = (short) -1;
      this.Nodes[a + index].Right = (short) -1;
      this.LeafIndex[index] = (short) (a + index);
    }
    // Fills internal weights from the leaves; for a = 4, slots 2 and 3 get 2 and the root gets 4.
    this.ComputeWeights(1);
    if (num1 != 0) {
      this.Increment((int) this.LeafIndex[256]);
      this.Increment((int) this.LeafIndex[257]);
      for (int index = 0; index < 12; ++index)
        this.Increment((int) this.LeafIndex[a - 3]);
      for (int index = 0; index < 6; ++index)
        this.Increment((int) this.LeafIndex[a - 2]);
    }
    else {
      // Otherwise each leaf is raised twice, so for a = 4 the root ends at 12.
      for (int index1 = 0; index1 < 2; ++index1) {
        for (int index2 = 0; index2 < a; ++index2)
          this.Increment((int) this.LeafIndex[index2]);
      }
    }
  }

  /// <summary>
  /// Gives the 1-based position of the highest set bit: 5 gives 3, 0 and 1 give 1, and any negative
  /// value gives 32.
  /// </summary>
  public static int BitLength(int a) {
    int num = 32;
    while (num > 1 && (a & 1 << num - 1) == 0)
      --num;
    return num;
  }

  public void Increment(int a)
  {
    // Before raising a node, finds the lowest slot sharing its weight and swaps into it unless
    // that slot is the root. Slot 0 keeps weight 0, so the scan stops there at the latest.
    while (a != 1)
    {
      int num1 = this.Nodes[a].Weight;
      int index = a - 1;
      if (this.Nodes[index].Weight == num1)
      {
        do
        {
          --index;
        }
        while (this.Nodes[index].Weight == num1);
        int num2 = index + 1;
        if (num2 > 1)
        {
          this.SwapNodes(a, num2);
          a = num2;
        }
      }
      int num3 = num1 + 1;
      this.Nodes[a].Weight = num3;
      int index1 = (int) this.Nodes[a].Parent;
      a = index1;
    }
    ++this.Nodes[a].Weight;
  }

  private int ComputeWeights(int a)
  {
    if (this.Nodes[a].Symbol < (short) 0)
      this.Nodes[a].Weight = this.ComputeWeights((int) this.Nodes[a].Left) + this.ComputeWeights((int) this.Nodes[a].Right);
    return this.Nodes[a].Weight;
  }

  /// <summary>
  /// Swaps two records but keeps each slot's own Parent, then repoints the moved children or the
  /// moved leaf's LeafIndex, so subtrees travel with their roots.
  /// </summary>
  private void SwapNodes(int a, int b) {
    short index1 = this.Nodes[a].Parent;
    short num1 = this.Nodes[b].Parent;
    AdaptiveHuffmanTree.HuffmanNode node = this.Nodes[a];
    this.Nodes[a] = this.Nodes[b];
    this.Nodes[b] = node;
    this.Nodes[a].Parent = index1;
    this.Nodes[b].Parent = num1;
    short num2 = this.Nodes[a].Symbol;
    if ((int) num2 < 0)
    {
      this.Nodes[(int) this.Nodes[a].Left].Parent = (short) a;
      this.Nodes[(int) this.Nodes[a].Right].Parent = (short) a;
    }
    else
      this.LeafIndex[(int) num2] = (short) a;
    short num3 = this.Nodes[b].Symbol;
    if ((int) num3 < 0)
    {
      this.Nodes[(int) this.Nodes[b].Left].Parent = (short) b;
      this.Nodes[(int) this.Nodes[b].Right].Parent = (short) b;
    }
    else
      this.LeafIndex[(int) num3] = (short) b;
  }
}
