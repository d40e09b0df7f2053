// Stand-in for the NGUI widgets the scripts use: plain behaviours that draw nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour { }
public class UILabel : MonoBehaviour { }
