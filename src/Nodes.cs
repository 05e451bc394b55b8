/*
 * A minimal behaviour tree in which each node's Evaluate returns SUCCESS, FAILURE or RUNNING and
 * stores the result in m_nodeState, where callers can read it later through nodeState. ActionNode
 * runs a callback, Sequence and Selector walk their child lists in order, and Inverter flips the
 * result of a single child.
 */
using System.Collections.Generic;

public enum NodeStates
{
    /// <summary>
    /// SUCCESS is the first member, so a node that has never been evaluated reports SUCCESS.
    /// </summary>
    SUCCESS,
    FAILURE,
    RUNNING,
}

[System.Serializable]
public abstract class Node
{
    public delegate NodeStates NodeReturn();

    protected NodeStates m_nodeState;

    public NodeStates nodeState { get { return m_nodeState; } }

    public abstract NodeStates Evaluate();
}

public class ActionNode : Node
{
    public delegate NodeStates ActionNodeDelegate();

    private ActionNodeDelegate m_action;

    public ActionNode(ActionNodeDelegate action)
    {
        m_action = action;
    }
    public override NodeStates Evaluate()
    {
        // Any value outside the three members is recorded as FAILURE.
        switch (m_action())
        {
            case NodeStates.SUCCESS:
                m_nodeState = NodeStates.SUCCESS;
                return m_nodeState;
            case NodeStates.FAILURE:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
            case NodeStates.RUNNING:
                m_nodeState = NodeStates.RUNNING;
                return m_nodeState;
            default:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
        }
    }

}

public class Sequence : Node
{
    private List<Node> m_nodes = new List<Node>();

    public Sequence(List<Node> nodes)
    {
        m_nodes = nodes;
    }

    public override NodeStates Evaluate()
    {
        bool bNodeRunning = false;

        // A FAILURE stops the walk at once, but RUNNING only sets the flag and moves on, so later
        // children still run. Children returning RUNNING then SUCCESS give RUNNING; all SUCCESS
        // gives SUCCESS, and so does an empty list.
        foreach (var node in m_nodes)
        {
            switch (node.Evaluate())
            {
                case NodeStates.FAILURE:
                    m_nodeState = NodeStates.FAILURE;
                    return m_nodeState;
                case NodeStates.SUCCESS:
                    continue;
                case NodeStates.RUNNING:
                    bNodeRunning = true;
                    break;
                default:
                    m_nodeState = NodeStates.SUCCESS;
                    return m_nodeState;
            }
        }

        m_nodeState = ((bNodeRunning) ? NodeStates.RUNNING : NodeStates.SUCCESS);
        return m_nodeState;
    }

}

public class Selector : Node
{
    protected List<Node> m_nodes = new List<Node>();

    public Selector(List<Node> nodes)
    {
        m_nodes = nodes;
    }
    public override NodeStates Evaluate()
    {
        // The first child that succeeds or is running decides the result; an empty list or a list
        // where every child fails gives FAILURE.
        foreach (var node in m_nodes)
        {
            switch (node.Evaluate())
            {
                case NodeStates.FAILURE:
                    continue;
                case NodeStates.SUCCESS:
                    m_nodeState = NodeStates.SUCCESS;
                    return m_nodeState;
                case NodeStates.RUNNING:
                    m_nodeState = NodeStates.RUNNING;
                    return m_nodeState;
            }
        }

        m_nodeState = NodeStates.FAILURE;
        return m_nodeState;
    }

}

public class Inverter : Node
{
    private Node m_node;

    public Node node { get { return m_node; } }

    public Inverter(Node node)
    {
        m_node = node;
    }

    public override NodeStates Evaluate()
    {
        // RUNNING passes through unchanged; the fallback after the switch is reached only for
        // values outside the enum.
        switch (m_node.Evaluate())
        {
            case NodeStates.FAILURE:
                m_nodeState = NodeStates.SUCCESS;
                return m_nodeState;
            case NodeStates.SUCCESS:
                m_nodeState = NodeStates.FAILURE;
                return m_nodeState;
            case NodeStates.RUNNING:
                m_nodeState = NodeStates.RUNNING;
                return m_nodeState;
        }

        m_nodeState = NodeStates.SUCCESS;
        return m_nodeState;
    }
}
