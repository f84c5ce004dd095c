/*
 * Draws an editor snapping grid as gizmos for orthographic views that look along a world axis.
 * OnDrawGizmos sets camView from the current camera, picks the matching plane and draws optional
 * guide rays through activePoint. It then calls FindGridCenter, which snaps a point ten units in
 * front of the camera to the 0.25-unit grid, and CalcScreenSegs, which sizes the grid to the
 * visible area. Their results pass through gridCenterPos and the halfSegs fields, so both must run
 * before the lines are drawn.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ProGrids : MonoBehaviour
{
	public Color gridLineColor_XY;

	public Color gridLineColor_XZ;

	public Color gridLineColor_YZ;

	public bool showAngles;

	public bool showGrid;

	public bool drawGrid_XZ;

	public bool drawGrid_XY;

	public bool drawGrid_YZ;

	public bool snapToGrid;

	public float gridSnapSize_Factored;

	public Vector3 gridCenterPos;

	private int halfSegs_H;

	private int halfSegs_V;

	private int visSegs;

	public int[] superUnitSize;

	/// <summary>
	/// Camera forward directions that select each plane. camView is compared to them with Vector3
	/// equality, so a view tilted off the axis draws no grid.
	/// </summary>
	private Vector3 rightRotation;

	private Vector3 leftRotation;

	private Vector3 topRotation;

	private Vector3 bottomRotation;

	private Vector3 frontRotation;

	private Vector3 backRotation;

	public Vector3 camView;

	public Vector3 gridObjPos;

	public Vector3 nearestSnapPos;

	public Vector3 activePoint;

	public ProGrids()
	{
		this.gridLineColor_XY = new Color(0.2f, 0.65f, 0.9f, 0.125f);
		this.gridLineColor_XZ = new Color(0.2f, 0.65f, 0.6f, 0.125f);
		this.gridLineColor_YZ = new Color(0.925f, 0.22f, 0.384f, 0.125f);
		this.showAngles = true;
		this.showGrid = true;
		this.gridSnapSize_Factored = 0.25f;
		this.superUnitSize = new int[]
		{
			10,
			10,
			10,
			12
		};
		this.rightRotation = new Vector3(-1f, 0f, 0f);
		this.leftRotation = new Vector3(1f, 0f, 0f);
		this.topRotation = new Vector3(0f, -1f, 0f);
		this.bottomRotation = new Vector3(0f, 1f, 0f);
		this.frontRotation = new Vector3(0f, 0f, -1f);
		this.backRotation = new Vector3(0f, 0f, 1f);
	}

	public virtual void FindGridCenter()
	{
		// Without a current camera, nearestSnapPos keeps its previous value and is only
		// re-snapped.
		if (Camera.current != null)
		{
			this.nearestSnapPos = Camera.current.transform.position;
			if (this.camView == this.rightRotation || this.camView == this.leftRotation)
			{
				// Pushes the point 10 units along the view direction on that axis only, so the
				// grid sits in front of the camera.
				this.nearestSnapPos.x = this.nearestSnapPos.x + 10f * this.camView.x;
			}
			if (this.camView == this.backRotation || this.camView == this.frontRotation)
			{
				this.nearestSnapPos.z = this.nearestSnapPos.z + 10f * this.camView.z;
			}
			if (this.camView == this.topRotation || this.camView == this.bottomRotation)
			{
				this.nearestSnapPos.y = this.nearestSnapPos.y + 10f * this.camView.y;
			}
		}
		// Example: a camera at (3.1, 7, -2.37) looking straight down moves to y -3, then snaps to
		// (3, -3, -2.25), since 12.4 rounds to 12 steps of 0.25 and -9.48 to -9.
		this.nearestSnapPos.x = 0.25f * Mathf.Round(this.nearestSnapPos.x / 0.25f);
		this.nearestSnapPos.y = 0.25f * Mathf.Round(this.nearestSnapPos.y / 0.25f);
		this.nearestSnapPos.z = 0.25f * Mathf.Round(this.nearestSnapPos.z / 0.25f);
		this.gridCenterPos = this.nearestSnapPos;
	}

	public virtual void CalcScreenSegs(int axisIndex)
	{
		// Screen corners at depth 0 give the world extent of the view. The order of subtraction
		// does not matter, because both spans are made positive below.
		Vector3 bottomLeft = Camera.current.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));
		Vector3 topRight = Camera.current.ScreenToWorldPoint(new Vector3(Camera.current.pixelWidth, Camera.current.pixelHeight, 0f));
		float spanH = 0f;
		float spanV = 0f;
		// Index 0 measures the XZ plane, 1 the XY plane and 2 the YZ plane. Any other index leaves
		// both spans at zero, giving one half segment each.
		if (axisIndex == 0)
		{
			spanH = bottomLeft.x - topRight.x;
			spanV = bottomLeft.z - topRight.z;
		}
		else if (axisIndex == 1)
		{
			spanH = bottomLeft.x - topRight.x;
			spanV = bottomLeft.y - topRight.y;
		}
		else if (axisIndex == 2)
		{
			spanH = bottomLeft.z - topRight.z;
			spanV = bottomLeft.y - topRight.y;
		}
		if (spanH < 0f)
		{
			spanH *= -1f;
		}
		if (spanV < 0f)
		{
			spanV *= -1f;
		}
		// Half the span in 0.25-unit steps, plus one spare; for example, a 5-unit span gives
		// round(10) + 1 = 11.
		this.halfSegs_H = (int)(Mathf.Round(spanH / 0.25f * 0.5f) + 1f);
		this.halfSegs_V = (int)(Mathf.Round(spanV / 0.25f * 0.5f) + 1f);
	}

	public virtual void OnDrawGizmos()
	{
		if (this.showGrid)
		{
			this.drawGrid_YZ = false;
			this.drawGrid_XY = false;
			this.drawGrid_XZ = false;
			// The plane flags are cleared first, so a perspective view draws no grid.
			if (Camera.current.orthographic)
			{
				this.camView = Camera.current.transform.TransformDirection(Vector3.forward);
				if (this.camView == this.rightRotation || this.camView == this.leftRotation)
				{
					this.drawGrid_YZ = true;
				}
				if (this.camView == this.backRotation || this.camView == this.frontRotation)
				{
					this.drawGrid_XY = true;
				}
				if (this.camView == this.topRotation || this.camView == this.bottomRotation)
				{
					this.drawGrid_XZ = true;
				}
			}
			float offsetX = 0f;
			float offsetY = 0f;
			float offsetZ = 0f;
			if (this.drawGrid_XZ)
			{
				Gizmos.color = new Color(0.5f, 0.5f, 0f, 0.5f);
				// Guide rays through activePoint, each 200 units long and centred on it: two
				// diagonals plus one line along each axis of the plane.
				if (!RuntimeServices.EqualityOperator(this.activePoint, null) && this.showAngles)
				{
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y, this.activePoint.z - 100f), new Vector3(1f, 0f, 1f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y, this.activePoint.z + 100f), new Vector3(1f, 0f, -1f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y, this.activePoint.z + 100f), new Vector3(0f, 0f, -1f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y, this.activePoint.z), new Vector3(1f, 0f, 0f) * 200f);
				}
				this.FindGridCenter();
				this.CalcScreenSegs(0);
				Gizmos.color = this.gridLineColor_XZ;
				this.visSegs = 10;
				// Lines run from -halfSegs_H to +halfSegs_H inclusive. With halfSegs_H 11 that is
				// 23 lines along Z, each 2 × halfSegs_V × 0.25 units long, spanning the grid's
				// full depth.
				offsetX = this.halfSegs_H * -1f;
				while (offsetX < this.halfSegs_H + 1f)
				{
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x + offsetX * 0.25f, this.gridCenterPos.y, this.gridCenterPos.z - this.halfSegs_V * 0.25f), Vector3.forward * this.halfSegs_V * 2f * 0.25f);
					offsetX += 1f;
				}
				// Cross lines along X, spaced 0.25 apart over the halfSegs_V range.
				offsetZ = this.halfSegs_V * -1f;
				while (offsetZ < this.halfSegs_V + 1f)
				{
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x - this.halfSegs_H * 0.25f, this.gridCenterPos.y, this.gridCenterPos.z + offsetZ * 0.25f), Vector3.right * this.halfSegs_H * 2f * 0.25f);
					offsetZ += 1f;
				}
			}
			if (this.drawGrid_XY)
			{
				Gizmos.color = new Color(0.5f, 0.5f, 0f, 0.5f);
				if (!RuntimeServices.EqualityOperator(this.activePoint, null) && this.showAngles)
				{
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y - 100f, this.activePoint.z), new Vector3(1f, 1f, 0f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y + 100f, this.activePoint.z), new Vector3(1f, -1f, 0f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y + 100f, this.activePoint.z), new Vector3(0f, -1f, 0f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x - 100f, this.activePoint.y, this.activePoint.z), new Vector3(1f, 0f, 0f) * 200f);
				}
				this.FindGridCenter();
				this.CalcScreenSegs(1);
				Gizmos.color = this.gridLineColor_XY;
				offsetX = this.halfSegs_H * -1f;
				while (offsetX < this.halfSegs_H + 1f)
				{
					// Same pattern as the XZ grid, with Y taking the place of Z.
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x + offsetX * 0.25f, this.gridCenterPos.y - this.halfSegs_V * 0.25f, this.gridCenterPos.z), Vector3.up * this.halfSegs_V * 2f * 0.25f);
					offsetX += 1f;
				}
				offsetY = this.halfSegs_V * -1f;
				while (offsetY < this.halfSegs_V + 1f)
				{
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x - this.halfSegs_H * 0.25f, this.gridCenterPos.y + offsetY * 0.25f, this.gridCenterPos.z), Vector3.right * this.halfSegs_H * 2f * 0.25f);
					offsetY += 1f;
				}
			}
			if (this.drawGrid_YZ)
			{
				Gizmos.color = new Color(0.5f, 0.5f, 0f, 0.5f);
				if (!RuntimeServices.EqualityOperator(this.activePoint, null) && this.showAngles)
				{
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y - 100f, this.activePoint.z - 100f), new Vector3(0f, 1f, 1f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y + 100f, this.activePoint.z - 100f), new Vector3(0f, -1f, 1f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y + 100f, this.activePoint.z), new Vector3(0f, -1f, 0f) * 200f);
					Gizmos.DrawRay(new Vector3(this.activePoint.x, this.activePoint.y, this.activePoint.z - 100f), new Vector3(0f, 0f, 1f) * 200f);
				}
				this.FindGridCenter();
				this.CalcScreenSegs(2);
				Gizmos.color = this.gridLineColor_YZ;
				// In the YZ plane, the horizontal count runs along Z and the vertical count along
				// Y, matching CalcScreenSegs(2).
				offsetZ = this.halfSegs_H * -1f;
				while (offsetZ < this.halfSegs_H + 1f)
				{
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x, this.gridCenterPos.y - this.halfSegs_V * 0.25f, this.gridCenterPos.z + offsetZ * 0.25f), Vector3.up * this.halfSegs_V * 2f * 0.25f);
					offsetZ += 1f;
				}
				offsetY = this.halfSegs_V * -1f;
				while (offsetY < this.halfSegs_V + 1f)
				{
					Gizmos.DrawRay(new Vector3(this.gridCenterPos.x, this.gridCenterPos.y + offsetY * 0.25f, this.gridCenterPos.z - this.halfSegs_H * 0.25f), Vector3.forward * this.halfSegs_H * 2f * 0.25f);
					offsetY += 1f;
				}
			}
		}
	}
}
