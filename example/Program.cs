/*
 * Drives the UI from the console. Each pass runs one engine frame, prints the active tree, then
 * reads a command and sends it to the named object.
 */
using System;
using UnityEngine;
using UIFrameWork;

new GameObject("UIRoot").AddComponent<WindowRoot>();
string[] words = { "" };
while (words[0] != "quit")
{
    Engine.Frame();
    Console.WriteLine("----");
    Engine.Roots.ForEach(root => Print(root, ""));
    // End of input counts as quit. Splitting into at most three parts lets typed text keep its
    // spaces.
    words = (Console.ReadLine() ?? "quit").Split(' ', 3);
    GameObject target = Engine.Find(words.Length > 1 ? words[1] : "");
    if (words[0] == "type")
    {
        target?.GetComponent<UIInput>()?.value = words.Length > 2 ? words[2] : "";
    }
    else if (words[0] == "click" || words[0].EndsWith("select"))
    {
        // Any word ending in select sends OnSelect, but only "select" passes true, so "deselect
        // Name" passes false.
        target?.SendMessage(words[0] == "click" ? "OnClick" : "OnSelect", words[0] == "select");
    }
}

static void Print(GameObject go, string indent)
{
    if (go.activeSelf)
    {
        UILabel label = go.GetComponent<UILabel>();
        UIInput input = go.GetComponent<UIInput>();
        if (label != null || input != null || go.GetComponent<WindowWidget>() != null)
        {
            Console.WriteLine(indent + go.name + (label != null ? " \"" + label.text + "\"" : "") + (input != null ? " [" + input.value + "]" : ""));
        }
        go.transform.children.ForEach(child => Print(child.gameObject, indent + "  "));
    }
}
