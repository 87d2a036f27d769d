/*
 * An empty MonoBehaviour, so attaching it to a GameObject adds no behavior.
 */
using UnityEngine;
using Amazon.IAP.Common.Json;

public class AmazonIAPEventListener : MonoBehaviour {

}
