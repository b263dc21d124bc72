/*
 * Four gizmo shapes: wire and solid forms of a sphere and a cube.
 */
namespace ExitGames.Client.GUI {
	public enum GizmoType {
		WireSphere = 0,
		Sphere = 1,
		WireCube = 2,
		Cube = 3,
	}
}
