/*
 * An empty class with no members.
 */
namespace Telbevex.SpriteDeformerTools
{
    public class Edge
    {
    }
}
