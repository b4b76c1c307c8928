/// <summary>
/// Codes symbol indexes with an adaptive Huffman tree. EmitCycle climbs from the symbol's leaf to
/// root node 1, noting whether each node is its parent's right child. It writes those flags
/// root-first, then increments the leaf. GetCycleLength counts the same steps shifted left 16, so
/// depth 3 gives 196608.
/// </summary>
internal sealed class CycleTracker
{
	private BitWriter m_HuffmanEncoder;
	private AdaptiveHuffmanTree m_Tree;

	public CycleTracker(BitWriter paramHuffmanEncoder, int paramSize)
	{
		m_HuffmanEncoder = paramHuffmanEncoder;
		m_Tree = new AdaptiveHuffmanTree(paramSize);
	}

	public int GetCycleLength(int paramNdx)
	{
		int workIterator = m_Tree.LeafIndex[paramNdx];
		int length = 0;
		do
		{
			++length;
			workIterator = m_Tree.Nodes[workIterator].Parent;
		}
		while (workIterator != 1);

		return length << 16;
	}

    public void EmitCycle(int paramNdx)
	{
		int workIterator = m_Tree.LeafIndex[paramNdx];
		int length;

		int counter = workIterator;
		bool[] bits = new bool[50];
		length = 0;
		do
		{
			int prevIterator = m_Tree.Nodes[workIterator].Parent;
			bits[length++] = m_Tree.Nodes[prevIterator].Right == workIterator;
			workIterator = prevIterator;
		}
		while (workIterator != 1);

		do
		{
			m_HuffmanEncoder.WriteFlag(bits[--length]);
		}
		while (length > 0);

		m_Tree.Increment(counter);
	}


}
