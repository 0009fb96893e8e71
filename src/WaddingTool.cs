/*
 * Tool subclass that adds nothing and relies entirely on base Tool.
 */
using UnityEngine;

public class WaddingTool : Tool {

}
