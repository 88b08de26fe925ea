/*
 * A stage controller with no members of its own beyond what StageControlBase gives it.
 */
using UnityEngine;

public class IndustrialZoneMasterControl : StageControlBase
{



}
