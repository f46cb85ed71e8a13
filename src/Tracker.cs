/*
 * Builds a flat strip mesh along the path of this object's collisions. A new collision starts a
 * fresh Track object and schedules the old one for removal after ten seconds, stay callbacks
 * extend the path or move its newest point, and Update rebuilds the mesh whenever the points have
 * changed. The enter and stay flags let each callback act at most once between Update calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tracker : MonoBehaviour 
{
	public Material material;
	
	Collider prev;
	MeshFilter current;
	List<ContactPoint> contacts = new List<ContactPoint>(500);
	bool enter, stay, changed;

	// Use this for initialization
	protected void Start () 
	{
	}
	
	void createMeshFilter()
	{
		GameObject go = new GameObject("Track");
		go.transform.position = Vector3.zero;
		go.transform.rotation = Quaternion.identity;
		MeshFilter mfilter = go.AddComponent<MeshFilter>();
		MeshRenderer mrend = go.AddComponent<MeshRenderer>();
		mrend.sharedMaterial = material;
		
		current = mfilter;
		contacts.Clear();
	}
	
	protected void Update()
	{
		enter = false;
		stay = false;
		if (current && changed)
		{
			updateMesh();
		}
	}
	
	protected void OnCollisionEnter(Collision coll)
	{
		if (!enter)
		{
			enter = true;
			
			contacts.Clear();
			if (current)
			{
				Destroy(current.gameObject, 10f);
			}
			createMeshFilter();
		
			// Two copies of the first contact give Stay the two points it compares, and give the
			// mesh a first segment of zero length.
			contacts.Add(coll.contacts[0]);
			contacts.Add(coll.contacts[0]);
			changed = true;
		}
	}

	protected void OnCollisionStay(Collision coll)
	{
		if (!stay)
		{
			stay = true;
			Vector3 last = contacts[contacts.Count - 1].point;
			Vector3 first = contacts[contacts.Count - 2].point;
			// This compares the last two stored points, not the new contact: the tail point slides
			// until it is more than about 0.71 units from its predecessor, and then the next
			// contact is appended.
			if (Vector3.SqrMagnitude(last - first) > 0.5f)
			{
				print ("add");
				contacts.Add(coll.contacts[0]);
			}
			else
			{
				contacts[contacts.Count - 1] = coll.contacts[0];
			}
			changed = true;
		}
	}
	
	protected void OnCollisionExit(Collision coll)
	{
	}
	
	void updateMesh()
	{
		if (contacts.Count > 1)
		{
			changed = false;
			Vector3[] verts = new Vector3[contacts.Count * 2];
			Vector2[] uvs = new Vector2[verts.Length];
			
			float len = 0;
			float dist = 0.10f;
			
			for(int i = 0; i < contacts.Count; i++)
			{
				var p = contacts[i].point + contacts[i].normal * 0.02f;
				p.x -= dist;
				verts[i * 2] = p;
				p.x += dist * 2;
				verts[i * 2 + 1] = p;
				if (i > 0)
				{
					len += (contacts[i].point - contacts[i - 1].point).magnitude;
				}
				// With dist at 0.10, u equals the path length so far, so the texture repeats once
				// per unit.
				uvs[i * 2] = new Vector2(len * 0.1f / dist, 0);
				uvs[i * 2 + 1] = new Vector2(len * 0.1f / dist, 1);
			}
			
			int[] tris = new int[(contacts.Count - 1) * 6];
			int index = 0;
			for(int i = 0; i < contacts.Count - 1; i++)
			{
				int v = i * 2;
				tris[index++] = v;
				tris[index++] = v + 2;
				tris[index++] = v + 1;
				tris[index++] = v + 1;
				tris[index++] = v + 2;
				tris[index++] = v + 3;
			}
			Mesh mesh = current.mesh;
			mesh.Clear();
			mesh.vertices = verts;
			mesh.triangles = tris;
			mesh.uv = uvs;
		}
	}
}
