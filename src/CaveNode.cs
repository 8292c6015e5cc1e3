/*
 * A Node subtype whose Start and Update add no behaviour.
 */
using UnityEngine;

public class CaveNode : Node
{	
	void Start()
	{
	
	}
	
	void Update()
	{
	}
}
