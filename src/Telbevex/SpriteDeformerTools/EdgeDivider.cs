/*
 * Holds a 2D position together with an Edge, set through the constructor or left at defaults.
 */
using UnityEngine;

namespace Telbevex.SpriteDeformerTools
{
    public class EdgeDivider
    {
        public Edge edge;
        public Vector2 position;
        public EdgeDivider()
        {

        }
        public EdgeDivider(Vector2 position, Edge edge)
        {
            this.position = position;
            this.edge = edge;
        }
    }
}
