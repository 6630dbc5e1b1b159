/*
 * Marks a component with no logic of its own.
 */
using System.ComponentModel;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour { }
