using System;

/// <summary>
/// Adaptive Huffman tree kept as a binary heap in an array. The heap starts at 1 rather than 0.
/// </summary>
internal sealed class HuffmanTree
{
    private readonly TreeNode[] buffer;

    //This is an index of all input codes.
    private readonly short[] index;
    private readonly int mask;
    private readonly int size;
    private readonly BitWriter input;

    /// <summary>
    /// Initializes a new instance of the HuffmanTree class.
    /// </summary>
    /// <param name="input">The bit writer the codes are written to.</param>
    /// <param name="size">The size of the range of input codes.</param>
    public HuffmanTree(BitWriter input, int size)
    {
        this.input = input;
        this.size = size;

        // The result of this call is thrown away.
        HighestBitIndex(size - 1);
        // Only alphabets of 257 to 511 symbols get a nonzero mask, which changes how starting
        // weights are seeded.
        if (size > 256 && size < 512)
            mask = HighestBitIndex(size - 257);
        else
            mask = 0;

        this.index = new short[size];

        //We can never have more than 2 * size - 1 nodes, so we don't need more space.
        int nodelen = 2 * size;
        // Nodes run from 1 to 2 * size - 1, so an array of 2 * size leaves slot 0 empty.
        this.buffer = new TreeNode[nodelen];

        int i;
        for (i = 0; i < nodelen; i++)
            this.buffer[i] = new TreeNode();

        // At first every node has the parent i / 2 and weight 1, so the tree begins as a full,
        // balanced heap.
        for (i = 2; i < nodelen; i++)
        {
            this.buffer[i].parent = (short) (i / 2);
            this.buffer[i].weight = 1;
        }

        //These are the 'middle' nodes of the tree, that lead to the leaf nodes.
        for (i = 1; i < size; i++)
        {
            this.buffer[i].left = (short) (2 * i);
            this.buffer[i].right = (short) (2 * i + 1);
        }

        //These are all the leaf nodes in the tree.
        for (i = 0; i < size; i++)
        {
            this.buffer[i].symbol = -1;
            this.buffer[size + i].symbol = (short) i;
            this.buffer[size + i].left = -1;
            this.buffer[size + i].right = -1;
            this.index[i] = (short) (size + i);
        }

        // Sums leaf weights up into the internal nodes, so each one equals the sum of its two
        // children.
        Recalculate(CHECK_TARGET);

        if (mask == 0)
        {
            // With no mask, every symbol is added twice so all start with equal weight.
            for (i = 0; i < 2; i++)
                for (int j = 0; j < size; j++)
                    Add(this.index[j]);
        }
        else
        {
            // Otherwise symbols 256 and 257 (when present) get one extra count, size - 3 gets 12
            // and size - 2 gets 6, so they start with shorter codes.
            Add(this.index[256]);
            if (size > 257)
                Add(this.index[257]);

            for (i = 0; i < 12; i++)
                Add(this.index[size - 3]);
            for (i = 0; i < 6; i++)
                Add(this.index[size - 2]);
        }
    }

    /// <summary>
    /// The root's index; every upward walk stops here.
    /// </summary>
    private static int CHECK_TARGET = 1;

    /// <summary>
    /// Returns null when the tree is consistent, or else a message naming the first broken rule.
    /// </summary>
    private String CheckTreeIntegrity()
    {
        for (int i = CHECK_TARGET; i < this.size; i++)
        {
            if (this.buffer[i].symbol < 0)
            {
                if (buffer[this.buffer[i].left].parent != i)
                    return string.Concat(new object[]
                    {
                        StringTable.Lookup(-823326909), i, StringTable.Lookup(-823326862),
                        buffer[this.buffer[i].left].parent, StringTable.Lookup(-823326951), i
                    });
                if (buffer[this.buffer[i].right].parent != i)
                    return string.Concat(new object[]
                    {
                        StringTable.Lookup(-823326909), i, StringTable.Lookup(-823326965),
                        buffer[this.buffer[i].right].parent, StringTable.Lookup(-823326951), i
                    });
            }
        }

        for (int i = CHECK_TARGET; i < this.size; i++)
            if (this.buffer[i].symbol < 0 &&
                this.buffer[i].weight != this.buffer[this.buffer[i].left].weight + this.buffer[this.buffer[i].right].weight)
                return string.Concat(new object[]
                {
                    StringTable.Lookup(-823326927), i, StringTable.Lookup(-823326939), this.buffer[i].weight,
                    StringTable.Lookup(-823326951), this.buffer[this.buffer[i].left].weight,
                    StringTable.Lookup(-823326762), this.buffer[this.buffer[i].right].weight
                });

        int end = 2 * size - 1;
        // Weights must never increase as the index grows; Add depends on this order.
        for (int i = CHECK_TARGET; i < end; i++)
            if (buffer[i].weight < buffer[i + 1].weight)
                return string.Concat(new object[]
                {
                    StringTable.Lookup(-823326927), i, StringTable.Lookup(-823326939), buffer[i].weight,
                    StringTable.Lookup(-823326776), i + 1, StringTable.Lookup(-823326722), buffer[i + 1].weight,
                    StringTable.Lookup(-823326744)
                });

        for (int i = CHECK_TARGET + 1; i < end; i++)
        {
            if (buffer[i].symbol < 0)
            {
                int left_child = buffer[i].left;
                int right_child = buffer[i].right;
                if (left_child - right_child != 1 && left_child - right_child != -1)
                    return string.Concat(new object[]
                    {
                        StringTable.Lookup(-823326927), i, StringTable.Lookup(-823326823), buffer[i].left,
                        StringTable.Lookup(-823326776), i, StringTable.Lookup(-823326840), buffer[i].right,
                        StringTable.Lookup(-823326795)
                    });
            }
        }

        for (int i = CHECK_TARGET + 1; i < size * 2; i++)
        {
            int check = buffer[i].parent;
            if (buffer[check].left != i && buffer[check].right != i)
                return string.Concat(new object[]
                {
                    StringTable.Lookup(-823326927), check, StringTable.Lookup(-823327653), i,
                    StringTable.Lookup(-823327670), check, StringTable.Lookup(-823327622), i
                });
        }

        return null;
    }

    private int Recalculate(int node)
    {
        if (buffer[node].symbol < 0)
            buffer[node].weight = Recalculate(buffer[node].left) + Recalculate(buffer[node].right);
        return buffer[node].weight;
    }

    /// <summary>
    /// Before each increment the node is swapped with the lowest-index node of the same weight, so
    /// weights stay sorted down the array.
    /// </summary>
    private void Add(int slot)
    {
        while (slot != CHECK_TARGET)
        {
            int count = buffer[slot].weight;
            int better = slot - 1;
            if (buffer[better].weight == count)
            {
                do
                {
                    better--;
                } while (buffer[better].weight == count);

                ++better;
                // Never swap with the root, since it has no sibling.
                if (better > CHECK_TARGET)
                {
                    SwapNodes(slot, better);
                    slot = better;
                }
            }

            //Pattern is to increment and then move slot to its parent.
            unchecked
            {
                count++;
            }
            buffer[slot].weight = count;
            slot = buffer[slot].parent;
        }

        buffer[slot].weight++;
    }

    /// <summary>
    /// Swaps whole nodes but keeps each slot's parent, then points the moved children or the symbol
    /// index at the new slot.
    /// </summary>
    private void SwapNodes(int node, int which)
    { 
        // Swap the contents of the two nodes, except for the internal heap pointers
        short parent = buffer[node].parent;
        short rparent = buffer[which].parent;

        TreeNode tmpn = buffer[node];
        buffer[node] = buffer[which];
        buffer[which] = tmpn;

        buffer[node].parent = parent;
        buffer[which].parent = rparent;

        // We also need to update the leaf array or parent array to stay in sync with the tree
        var slot = buffer[node].symbol;
        if (slot < 0)
        {
            buffer[buffer[node].left].parent = (short) node;
            buffer[buffer[node].right].parent = (short) node;
        }
        else
        {
            index[slot] = (short) node;
        }

        // And the same for node two
        slot = buffer[which].symbol;
        if (slot < 0)
        {
            buffer[buffer[which].left].parent = (short) which;
            buffer[buffer[which].right].parent = (short) which;
        }
        else
        {
            index[slot] = (short) which;
        }
    }

    /// <summary>
    /// Gets the code length of a symbol, shifted left by 16 bits.
    /// </summary>
    public int GetCodeLength(int symbol)
    {
        var target = (short) this.index[symbol];
        var length = 0;
        do
        {
            length++;
            target = this.buffer[target].parent;
        } while (target != CHECK_TARGET);

        // The depth is shifted into the high 16 bits; a depth of 3 returns 196608.
        return length << 16;
    }

    /// <summary>
    /// Outputs the specified symbol to the output bitstream.
    /// </summary>
    /// <param name="symbol">The symbol to encode.</param>
    public void WriteCode(int symbol)
    {
        var target = (short) this.index[symbol];
        var origin = target;

        // Codes longer than 50 bits would overrun this buffer.
        var bools = new bool[50];

        int i = 0;

        do
        {
            // Build up a sequence of bits to be output (since we want to output them in reverse)
            var parent = this.buffer[target].parent;
            bools[i++] = this.buffer[parent].right == target;
            target = parent;
        } while (target != CHECK_TARGET);
        
        do
        {
            // Bits are collected from leaf to root, so they are written in reverse to give
            // root-first order.
            this.input.WriteFlag(bools[--i]);
        } while (i > 0);

        // The weight is updated only after writing, so the decoder can make the same update after
        // reading.
        this.Add(origin);
    }

    public static int HighestBitIndex(int value)
    {
        const int bits = 32;
        int b;
        // Returns one more than the highest set bit, and 1 when the value is 0 or 1; for 255 it
        // returns 8.
        for (b = bits; b > 1; b--)
            if ((value & (1 << (b - 1))) != 0)
                break;

        return b;
    }

    private sealed class TreeNode
    {
        // The parent node of this node
        internal short parent;

        // The left and right children of this node, or -1 if it's a leaf node
        internal short left;

        internal short right;

        // The symbol represented by this node, or -1 for no symbol.
        internal short symbol;

        // The number of times this node has occurred in the encoded text.
        internal int weight;
    }
}
