using UnityEngine;

// A face part stamped on the head: a decal mesh laid over the current collider where the part sits, seen from the camera.
public class FaceStampPaint : StampPaintBase
{
	public int maxMaxQuads = 144;
	public int minMaxQuads = 64;
	public float meshOffset = 0.002f;

	public void CreateMesh()
	{
		Transform cam = selectedCamera.transform;
		Vector3 right = Quaternion.AngleAxis(decalRotation, cam.forward) * cam.right;
		Vector3 up = Quaternion.AngleAxis(decalRotation, cam.forward) * cam.up;

		//bigger stamps get more quads, from minMaxQuads up to maxMaxQuads
		float scale = originalScaleForState[GameState.ZoomedInHead];
		float size = Mathf.InverseLerp(scale * minScaleForState[GameState.ZoomedInHead], scale * maxScaleForState[GameState.ZoomedInHead], decalScale);
		int side = (int)Mathf.Sqrt(Mathf.Lerp(minMaxQuads, maxMaxQuads, size));

		Vector3[] vertices = new Vector3[(side + 1) * (side + 1)];
		Vector2[] uv = new Vector2[vertices.Length];
		int[] triangles = new int[side * side * 6];

		for(int y = 0; y <= side; y++)
		{
			for(int x = 0; x <= side; x++)
			{
				int i = y * (side + 1) + x;
				float u = (float)x / side;
				float v = (float)y / side;

				//project each grid point along the view onto the collider, lifted off it by meshOffset
				Vector3 point = transform.position + right * ((u - 0.5f) * decalScale) + up * ((v - 0.5f) * decalScale);
				RaycastHit hit;
				if(currentCollider.Raycast(new Ray(point - cam.forward, cam.forward), out hit, 2))
					point = hit.point + hit.normal * meshOffset;

				vertices[i] = transform.InverseTransformPoint(point);
				uv[i] = new Vector2(flipX ? 1 - u : u, v);

				if(x < side && y < side)
				{
					int t = (y * side + x) * 6;
					triangles[t] = i;
					triangles[t + 1] = i + side + 1;
					triangles[t + 2] = i + 1;
					triangles[t + 3] = i + 1;
					triangles[t + 4] = i + side + 1;
					triangles[t + 5] = i + side + 2;
				}
			}
		}

		Mesh mesh = new Mesh();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		GetComponent<MeshFilter>().mesh = mesh;
	}

	//the stamp follows the finger while the finger is over the collider
	public override void CheckRange(Vector2 newPos)
	{
		RaycastHit hit;
		if(currentCollider.Raycast(selectedCamera.ScreenPointToRay(newPos), out hit, 10))
		{
			transform.position = hit.point;
			CreateMesh();
		}
	}

	//a stamp that never reached the face is thrown away, otherwise it is placed and the character reacts to it
	public override void EndGesture()
	{
		if(currentCollider == null)
		{
			Destroy(gameObject);
			return;
		}

		if(!FaceStamps.faceStamps.Contains(gameObject))
		{
			transform.parent = GameObject.Find("head_JNT").transform;
			FaceStamps.faceStamps.Add(gameObject);
			GameObject.Find("UI").GetComponent<UserInteraction>().CheckMaxFaceparts();
		}

		charAnim.PlayFaceReaction(tag);
	}
}
