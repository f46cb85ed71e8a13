using UnityEngine;
using System.Collections;

/// <summary>
/// Fades its material's black colour in over about one second and holds it for one second. It then
/// fades out over about two seconds and destroys the object, drifting upward at half a unit per
/// second throughout.
/// </summary>
public class GuiFadeText : MonoBehaviour {
	
	private Transform _transform;
	
	protected void Start() {
		_transform = transform;
		StartCoroutine(fadeOff());
	}
	
	IEnumerator fadeOff() {
		Material material = renderer.material;
		float alpha = 0;
		while (alpha < 1) {
			material.color = new Color(0, 0, 0, alpha);
			alpha += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(1);
		
		while (alpha > 0) {
			material.color = new Color(0, 0, 0, alpha);
			alpha -= Time.deltaTime * 0.5f;
			yield return new WaitForEndOfFrame();
		}
		
		Destroy(gameObject);
	}
	
	private void Update(){
		_transform.position += Vector3.up * Time.deltaTime * 0.5f;
	}
}
