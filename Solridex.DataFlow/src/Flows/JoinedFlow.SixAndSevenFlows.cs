/*
 * Combines six or seven source flows into one flow of tuples. Each source gets a JoinedFlowMeter,
 * which keeps that source's latest value and sets or clears one bit in a shared flags mask. The
 * meter constructors build the max mask, with one bit per source. After each change a meter calls
 * OnFlagsChanged. That call emits a tuple of all stored values when every bit is set, and
 * otherwise signals a stop.
 */
namespace Solridex.DataFlow.Flows;

#pragma warning disable S2280, S2955

public class JoinedFlow<T0, T1, T2, T3, T4, T5> : Flow<Tuple<T0, T1, T2, T3, T4, T5>> , IJoinedFlow
{
    /// <summary>
    /// Starts as Unknown and is used only so that repeated incomplete updates raise OnStopped once
    /// rather than each time.
    /// </summary>
    private FlowState state;

    private JoinedFlowMeter<T0> flowMeter0;
    private JoinedFlowMeter<T1> flowMeter1;
    private JoinedFlowMeter<T2> flowMeter2;
    private JoinedFlowMeter<T3> flowMeter3;
    private JoinedFlowMeter<T4> flowMeter4;
    private JoinedFlowMeter<T5> flowMeter5;

    /// <summary>
    /// Bit i is set while source i is flowing and cleared when it stops; the meters write it
    /// through IJoinedFlow.Flags.
    /// </summary>
    private int flags;
    /// <summary>
    /// Gets one bit per source from each meter's constructor, so it is 0b111111 (63) once all six
    /// meters exist.
    /// </summary>
    private int max;

    /// <summary>
    /// Each meter attaches to its source inside its own constructor, so the sources are subscribed
    /// in order from 0 to 5.
    /// </summary>
    public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4, IFlow<T5> flow5)
    {
        this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
        this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
        this.flowMeter2 = new JoinedFlowMeter<T2>(this, flow2, 2);
        this.flowMeter3 = new JoinedFlowMeter<T3>(this, flow3, 3);
        this.flowMeter4 = new JoinedFlowMeter<T4>(this, flow4, 4);
        this.flowMeter5 = new JoinedFlowMeter<T5>(this, flow5, 5);
    }

    /// <summary>
    /// The meters are disposed first, which detaches them from their sources, and the base disposal
    /// runs after that.
    /// </summary>
    protected override void Disposing()
    {
        this.flowMeter0.Dispose();
        this.flowMeter0 = null;
        this.flowMeter1.Dispose();
        this.flowMeter1 = null;
        this.flowMeter2.Dispose();
        this.flowMeter2 = null;
        this.flowMeter3.Dispose();
        this.flowMeter3 = null;
        this.flowMeter4.Dispose();
        this.flowMeter4 = null;
        this.flowMeter5.Dispose();
        this.flowMeter5 = null;
        base.Disposing();
    }

    int IJoinedFlow.Flags
    {
        get => this.flags;
        set => this.flags = value;
    }

    int IJoinedFlow.Max
    {
        get => this.max;
        set => this.max = value;
    }

    void IJoinedFlow.OnFlagsChanged()
    {
        // Every source has flowed since its last stop (for example, flags 63 equals max 63), so
        // the stored values make a complete tuple. This branch emits on each update, even when no
        // value changed.
        if(this.flags == this.max)
        {
            this.state = FlowState.Flowing;
            this.OnFlowing(Tuple.Create<T0, T1, T2, T3, T4, T5>(this.flowMeter0.Value, this.flowMeter1.Value, this.flowMeter2.Value, this.flowMeter3.Value, this.flowMeter4.Value, this.flowMeter5.Value));
        }
        else
        {
            // At least one source has no current value, and only the first such change raises
            // OnStopped. For example, source 2 stopping gives flags 59, which stops the flow; if
            // source 4 then stops, the call returns here.
            if(this.state == FlowState.Stopped)
            {
                return;
            }
            this.state = FlowState.Stopped;
            this.OnStopped();
        }
    }
}

/// <summary>
/// The seven-source version uses the same logic; max becomes 127 and the tuple has seven items.
/// </summary>
public class JoinedFlow<T0, T1, T2, T3, T4, T5, T6> : Flow<Tuple<T0, T1, T2, T3, T4, T5, T6>>, IJoinedFlow
{
    private FlowState state;

    private JoinedFlowMeter<T0> flowMeter0;
    private JoinedFlowMeter<T1> flowMeter1;
    private JoinedFlowMeter<T2> flowMeter2;
    private JoinedFlowMeter<T3> flowMeter3;
    private JoinedFlowMeter<T4> flowMeter4;
    private JoinedFlowMeter<T5> flowMeter5;
    private JoinedFlowMeter<T6> flowMeter6;

    private int flags;
    private int max;

    public JoinedFlow(IFlow<T0> flow0, IFlow<T1> flow1, IFlow<T2> flow2, IFlow<T3> flow3, IFlow<T4> flow4, IFlow<T5> flow5, IFlow<T6> flow6)
    {
        this.flowMeter0 = new JoinedFlowMeter<T0>(this, flow0, 0);
        this.flowMeter1 = new JoinedFlowMeter<T1>(this, flow1, 1);
        this.flowMeter2 = new JoinedFlowMeter<T2>(this, flow2, 2);
        this.flowMeter3 = new JoinedFlowMeter<T3>(this, flow3, 3);
        this.flowMeter4 = new JoinedFlowMeter<T4>(this, flow4, 4);
        this.flowMeter5 = new JoinedFlowMeter<T5>(this, flow5, 5);
        this.flowMeter6 = new JoinedFlowMeter<T6>(this, flow6, 6);
    }

    protected override void Disposing()
    {
        this.flowMeter0.Dispose();
        this.flowMeter0 = null;
        this.flowMeter1.Dispose();
        this.flowMeter1 = null;
        this.flowMeter2.Dispose();
        this.flowMeter2 = null;
        this.flowMeter3.Dispose();
        this.flowMeter3 = null;
        this.flowMeter4.Dispose();
        this.flowMeter4 = null;
        this.flowMeter5.Dispose();
        this.flowMeter5 = null;
        this.flowMeter6.Dispose();
        this.flowMeter6 = null;
        base.Disposing();
    }

    int IJoinedFlow.Flags
    {
        get => this.flags;
        set => this.flags = value;
    }

    int IJoinedFlow.Max
    {
        get => this.max;
        set => this.max = value;
    }

    void IJoinedFlow.OnFlagsChanged()
    {
        if(this.flags == this.max)
        {
            this.state = FlowState.Flowing;
            this.OnFlowing(Tuple.Create<T0, T1, T2, T3, T4, T5, T6>(this.flowMeter0.Value, this.flowMeter1.Value, this.flowMeter2.Value, this.flowMeter3.Value, this.flowMeter4.Value, this.flowMeter5.Value, this.flowMeter6.Value));
        }
        else
        {
            if(this.state == FlowState.Stopped)
            {
                return;
            }
            this.state = FlowState.Stopped;
            this.OnStopped();
        }
    }
}
