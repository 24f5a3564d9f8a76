/*
 * A serializable pair of integer point indices, both set by its only constructor.
 */
namespace Telbevex.SpriteDeformerTools
{
    [System.Serializable]
    public class EdgeSerialization
    {
        public int point1Index;
        public int point2index;

        public EdgeSerialization(int p1, int p2)
        {
            point1Index = p1;
            point2index = p2;
        }
    }
}
