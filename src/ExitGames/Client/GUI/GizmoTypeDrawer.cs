namespace ExitGames.Client.GUI
{
    using UnityEngine;

    /// <summary>
    /// A representation of the <see cref="GizmoType"/> allowing the setting of static color and size.
    /// </summary>
    public class GizmoTypeDrawer
    {
        #region Methods

        /// <summary>
        /// Draw a gizmo at the specified position.
        /// </summary>
        /// <param name="center">Position to draw the gizmo at.</param>
        /// <param name="type">The type of gizmo to draw.</param>
        /// <param name="color">The color of the gizmo.</param>
        /// <param name="size">The size of the gizmo.</param>
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            Gizmos.color = color;
            // Any other type draws nothing, though the color is still set.
            switch (type)
            {
                case GizmoType.Cube:
                    // Size is the full edge length on every axis, so size 2 spans 1 unit either
                    // side of center.
                    Gizmos.DrawCube(center, (Vector3.one * size));
                    break;
                case GizmoType.Sphere:
                    // Size acts as a diameter so spheres match cubes of the same size: size 2
                    // gives radius 1.
                    Gizmos.DrawSphere(center, (size * 0.5f));
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, (Vector3.one * size));
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, (size * 0.5f));
                    break;
            }
        }

        #endregion
    }
}
