/*
 * Base for stage objects: it finds an IFrontBoard among its children, inactive ones included, and
 * can destroy itself on request.
 */
using UnityEngine;

public abstract class StageControlBase : MonoBehaviour
{
	public IFrontBoard FrontBoard { get; private set; }

	protected virtual void Awake()
	{
		FrontBoard = GetComponentInChildren<IFrontBoard>(true);
	}

	public void DestroyYourSelf()
	{
		Destroy(gameObject);
	}
}
