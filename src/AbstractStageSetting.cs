/*
 * An abstract component whose subclasses each supply five lists of names, one per kind of resource
 * a stage needs.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractStageSetting : MonoBehaviour
{
	public abstract List<string> requiredPrefabs { get; }
	public abstract List<string> requiredSounds { get; }
	public abstract List<string> requiredTextAssets { get; }
	public abstract List<string> extraPrefabs { get; }
	public abstract List<string> requiredScenes { get; }
}
