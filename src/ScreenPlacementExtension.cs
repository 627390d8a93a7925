/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchor points,
 * optionally inset by a pixel offset and projected through a given camera. Every public overload
 * forwards to DoScreenPlacement, filling in a zero offset or Camera.main when those are not
 * passed. DoScreenPlacement turns the anchor plus offset into a screen pixel, projects it into the
 * world at the target's depth relative to the camera, and writes that world position to the
 * target.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{
    /// <summary>
    /// Camera.main must exist when this runs, because these shorter overloads use it along with a
    /// zero offset.
    /// </summary>
    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        Vector3 worldPoint = Vector3.zero;

        // ScreenToWorldPoint takes z as the distance from the camera. With the camera at z -10 and
        // the target at z 0 this gives 10, which keeps the target on its own z plane when the
        // camera faces along +z without rotation.
        var zDelta = -renderingCamera.transform.position.z + target.position.z;

        switch (position)
        {
            // Screen y runs up from the bottom, so top anchors subtract the y offset from
            // Screen.height. For example, offset (20, 30) on a 1920x1080 screen gives pixel (20,
            // 1050).
            case ScreenPosition.UpperLeft:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, 
                                                                            Screen.height - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.UpperMiddle:
                // Middle columns add x, so a positive offset moves right of centre. Screen.width /
                // 2 is integer division, so a 1081 pixel width gives 540.
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,
                                                                            Screen.height - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.UpperRight:
                // Right anchors subtract x, so the offset insets leftward from the edge: 1920 - 20
                // gives 1900.
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,
                                                                            Screen.height - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            // Middle rows subtract y, so a positive offset moves below centre.
            case ScreenPosition.Left:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,
                                                                            Screen.height / 2 - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.Middle:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,
                                                                            Screen.height / 2 - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.Right:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,
                                                                            Screen.height / 2 - pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            // Bottom anchors use y directly, insetting upward from the lower edge.
            case ScreenPosition.LowerLeft:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x,
                                                                            pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.LowerMiddle:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x,
                                                                            pixelsFromEdge.y, 
                                                                            zDelta));
                break;
            case ScreenPosition.LowerRight:
                worldPoint = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x,
                                                                            pixelsFromEdge.y, 
                                                                            zDelta));
                break;
        }


        // Any ScreenPosition value not handled above leaves worldPoint at zero, which places the
        // target at the world origin.
        target.transform.position = worldPoint;
    }
}
