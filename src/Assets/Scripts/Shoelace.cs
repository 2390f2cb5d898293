/*
 * Builds and clears the chain of fragments that forms the thrown shoelace. While it is not out, it
 * follows its target transform. DeweyController moves it during a throw and calls
 * InstantiateFragment repeatedly to grow the chain, and Reset to destroy it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shoelace : MonoBehaviour {
	public ShoelaceMiddleFragment shoelaceMiddleFragment;
	public Transform shoelaceTarget;
	public bool shoelaceOut;

	private Rigidbody2D baseHinge;
	private List<ShoelaceMiddleFragment> fragments;

	void Awake(){
		baseHinge = GetComponentInChildren<Rigidbody2D>();
		fragments = new List<ShoelaceMiddleFragment>();
	}

	void Update () {
		// It stays pinned to its target only while it is not out, so the throw can move it freely.
		if(!shoelaceOut){
			transform.position = shoelaceTarget.position;
		}
	}

	public float GetFragmentLength(){
		return 0.3f;
	}

	public void Reset(){
		foreach(ShoelaceMiddleFragment fragment in fragments){
			Destroy(fragment.gameObject);
		}

		// Clearing the list makes the next InstantiateFragment hinge to baseHinge again.
		fragments.Clear();
	}

	public ShoelaceMiddleFragment InstantiateFragment(){
		ShoelaceMiddleFragment fragment = Instantiate(shoelaceMiddleFragment) as ShoelaceMiddleFragment;
		fragment.transform.parent = transform;
		// Each fragment sits one length further along negative local x than the one before; with a
		// length of 0.3, the third fragment (count 2) is placed at -0.15 - 0.6 = -0.75.
		fragment.transform.localPosition = new Vector3(
			(-fragment.myLength / 2) - (fragments.Count * fragment.myLength), 0, 0
		);


		HingeJoint2D hinge = fragment.GetComponent<HingeJoint2D>();
		hinge.collideConnected = true;
		if(fragments.Count == 0){
			hinge.connectedBody = baseHinge;
		} else{
			ShoelaceMiddleFragment previous = fragments[fragments.Count-1];
			hinge.connectedBody = previous.rigidbody2D;
		}

		fragments.Add(fragment);
		return fragment;
	}
}
