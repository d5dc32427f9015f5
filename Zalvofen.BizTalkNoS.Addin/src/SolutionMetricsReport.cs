/*
 * Builds an HTML fragment that summarizes solution metrics for display. A title builder, a
 * left-column builder and a right-column builder are filled separately and then joined inside a
 * table opening and a closing string. Every label passes through setDescription, which adds a
 * trailing line break and, for nested levels, a bullet image. Every formatting call goes through
 * the shared MetricsReportsHandler. Each orchestration shape count appears with a
 * per-orchestration average, and each map count with a per-map average. Both averages come from
 * CatchDivisionbyZero, which does integer division and returns 0 when either operand is zero.
 */
using System.Text;
using Zalvofen.BizTalkNoS.EntityObjects;



namespace Zalvofen.BizTalkNoS.Addin
{
    public class SolutionMetricsReport
    {
        /// <summary>
        /// Shared by every method here. It turns plain text into report markup (titles, bold text,
        /// aligned rows, images), so the same instance styles the whole fragment.
        /// </summary>
        MetricsReportsHandler reportHandler = new MetricsReportsHandler();

        /// <summary>
        /// Takes one SolutionMetrics and returns the finished HTML string. It reads only the
        /// counters and changes nothing on the input.
        /// </summary>
        public string PrepareSolutionMetricsReaport(SolutionMetrics solutionMetrics)
        {


            // Holds the report title. It is emitted before the left column in the final
            // concatenation.
            StringBuilder stringBuilderResult = new StringBuilder();
            // Left column. It receives every metric section, in the order they appear on the page.
            StringBuilder stringBuilderResultL = new StringBuilder();
            // Right column. It is reassigned further down, so this first instance is never written
            // to.
            StringBuilder stringBuilderResultR = new StringBuilder();
            // Title
            stringBuilderResult.AppendLine(reportHandler.ReportTitle(reportHandler.addImage("Metrics") + " Solution metrics"));
            // Left	COLUMN
            stringBuilderResultL.AppendLine(reportHandler.ReportTitle("General Metrics:"));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Projects:", 0), reportHandler.addBold(solutionMetrics.GBTotalProjects.ToString())));

            // Visual spacer that separates the project count from the per-artifact-type counts.
            stringBuilderResultL.AppendLine(reportHandler.Reportblankline(""));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Orchestrations:", 0), solutionMetrics.GBTotalOrchestrations.ToString()));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Transformations:", 0), solutionMetrics.GBTotalMaps.ToString()));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Schemas:", 0), solutionMetrics.GBTotalSchemas.ToString()));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Pipelines:", 0), solutionMetrics.GBTotalPipelines.ToString()));
            // The artifact total is read from its own counter and is not summed here from the four
            // lines above. It is bolded on both the label and the value to set it apart as a
            // total.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Total Artifacts:", 0)), reportHandler.addBold(solutionMetrics.GBTotalArtifatcs.ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportTitle("Orchestration Metrics:"));
            // The summary row puts the total shape count on the left and the average shapes per
            // orchestration on the right. For example, 45 shapes over 4 orchestrations shows 11,
            // because integer division truncates. With 0 orchestrations it shows 0.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Internal shapes:" + reportHandler.addBold(solutionMetrics.GBTotalShapes.ToString()), 0)), reportHandler.addBold(setDescription("Total Average:" + reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalShapes, solutionMetrics.GBTotalOrchestrations).ToString()), 0))));

            // Starts a sub-section. Each sub-section that follows repeats the same pattern: a
            // header, a bold "Shape Name / Average" row, then one row per shape kind.
            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Messaging:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            // The label "Expressions" is fed from the VariableAssignment counter. Every
            // orchestration-shape row divides by GBTotalOrchestrations, so all averages in these
            // sections are per orchestration.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Expressions:" + reportHandler.addBold(solutionMetrics.VariableAssignment.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.VariableAssignment, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Construct message:" + reportHandler.addBold(solutionMetrics.Construct.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Construct, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Transforms:" + reportHandler.addBold(solutionMetrics.Transform.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Transform, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Message Assignment:" + reportHandler.addBold(solutionMetrics.MessageAssignment.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.MessageAssignment, solutionMetrics.GBTotalOrchestrations).ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Transactions:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            // Scope rows follow the same count-plus-average layout as the messaging rows. Each one
            // divides its own counter by the orchestration total.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Scope:" + reportHandler.addBold(solutionMetrics.Scope.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Scope, solutionMetrics.GBTotalOrchestrations).ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Atomic Transactions:" + reportHandler.addBold(solutionMetrics.AtomicTransaction.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.AtomicTransaction, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Long Running Transaction:" + reportHandler.addBold(solutionMetrics.LongRunningTransaction.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.LongRunningTransaction, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Compensation:" + reportHandler.addBold(solutionMetrics.Compensation.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Compensation, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Compensate:" + reportHandler.addBold(solutionMetrics.Compensate.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Compensate, solutionMetrics.GBTotalOrchestrations).ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Error handling:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Catch error:" + reportHandler.addBold(solutionMetrics.Catch.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Catch, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Call rules:" + reportHandler.addBold(solutionMetrics.CallRules.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.CallRules, solutionMetrics.GBTotalOrchestrations).ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Atomic strategy:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            // The two call styles are kept as separate rows. "Call orchestrations" uses the Call
            // counter.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Call orchestrations:" + reportHandler.addBold(solutionMetrics.Call.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Call, solutionMetrics.GBTotalOrchestrations).ToString())));
            // "Start orchestrations" is fed from the Exec counter.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Start orchestrations:" + reportHandler.addBold(solutionMetrics.Exec.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Exec, solutionMetrics.GBTotalOrchestrations).ToString())));

            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Logic and structure:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("While:" + reportHandler.addBold(solutionMetrics.While.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.While, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Decision shapes:" + reportHandler.addBold(solutionMetrics.Decision.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Decision, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Decision shapes branches:" + reportHandler.addBold(solutionMetrics.DecisionBranch.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.DecisionBranch, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Listen:" + reportHandler.addBold(solutionMetrics.Listen.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Listen, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Listen branches:" + reportHandler.addBold(solutionMetrics.ListenBranch.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.ListenBranch, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Parallel:" + reportHandler.addBold(solutionMetrics.Parallel.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Parallel, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Parallel branches:" + reportHandler.addBold(solutionMetrics.ParallelBranch.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.ParallelBranch, solutionMetrics.GBTotalOrchestrations).ToString())));
            // The "Group" row is fed from the Task counter.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Group:" + reportHandler.addBold(solutionMetrics.Task.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Task, solutionMetrics.GBTotalOrchestrations).ToString())));


            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Force Control:", 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Delay:" + reportHandler.addBold(solutionMetrics.Delay.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Delay, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Suspend:" + reportHandler.addBold(solutionMetrics.Suspend.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Suspend, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Terminate:" + reportHandler.addBold(solutionMetrics.Terminate.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Terminate, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Throw:" + reportHandler.addBold(solutionMetrics.Throw.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Throw, solutionMetrics.GBTotalOrchestrations).ToString())));

            // The header for the ports section shows the send-port count next to its label. The
            // rows below list receive and send shapes, port directions and binding kinds.
            stringBuilderResultL.AppendLine(reportHandler.ReportHeaderDetail(setDescription("Ports:" + reportHandler.addBold(solutionMetrics.GBTotalSendPorts.ToString()), 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Receive shape:" + reportHandler.addBold(solutionMetrics.Receive.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Receive, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Send shape:" + reportHandler.addBold(solutionMetrics.Send.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.Send, solutionMetrics.GBTotalOrchestrations).ToString())));
            // Port counts are also averaged per orchestration, not per project. For example, 6
            // send ports over 4 orchestrations shows 1.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Send ports:" + reportHandler.addBold(solutionMetrics.GBTotalSendPorts.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalSendPorts, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Receive ports:" + reportHandler.addBold(solutionMetrics.GBTotalReceivetPorts.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalReceivetPorts, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Direct ports:" + reportHandler.addBold(solutionMetrics.GBTotalDirectPorts.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalDirectPorts, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Specify later ports:" + reportHandler.addBold(solutionMetrics.GBTotalSpecifyLaterPorts.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalSpecifyLaterPorts, solutionMetrics.GBTotalOrchestrations).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Specify now ports:" + reportHandler.addBold(solutionMetrics.GBTotalSpecifyNowPorts.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalSpecifyNowPorts, solutionMetrics.GBTotalOrchestrations).ToString())));



            // The map section switches its divisor. The averages below divide by GBTotalMaps
            // instead of by the orchestration count.
            stringBuilderResultL.AppendLine(reportHandler.ReportTitle("Transformations Metrics:"));
            // This uses the plain single-column detail row because there is no average to align on
            // the right.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetail(setDescription("Transformations:" + reportHandler.addBold(solutionMetrics.GBTotalMaps.ToString()), 0)));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(reportHandler.addBold(setDescription("Shape Name:", 0)), reportHandler.addBold(setDescription("Average:", 0))));
            // Gives the average functoids per map. For example, 25 functoids over 3 maps shows 8.
            // With 0 maps it shows 0.
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Internal functoids:" + reportHandler.addBold(solutionMetrics.GBTotalFunctoidsMapsShape.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalFunctoidsMapsShape, solutionMetrics.GBTotalMaps).ToString())));
            stringBuilderResultL.AppendLine(reportHandler.ReportDetailRightAlign(setDescription("Internal links:" + reportHandler.addBold(solutionMetrics.GBTotalLinksMapsShape.ToString()), 0), reportHandler.addBold(CatchDivisionbyZero(solutionMetrics.GBTotalLinksMapsShape, solutionMetrics.GBTotalMaps).ToString())));

            // Right COLUMN
            stringBuilderResultR = new StringBuilder();


            // The right column carries only this closing tag and no metrics.
            stringBuilderResultR.AppendLine("</p>");


            // This table opening wraps the whole fragment at full width with no cell spacing or
            // padding. Any row or cell markup comes from the handler's formatting methods.
            string TableStart = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
            string TableEnd = "  </tr></table>";


            // The order of concatenation sets the page order: table start, title, left column,
            // right column, closing string. StringBuilder instances are turned into strings
            // through ToString during the concatenation.
            string result = TableStart + stringBuilderResult + stringBuilderResultL + stringBuilderResultR + TableEnd;


            return result;
        }

        /// <summary>
        /// Returns the truncated integer quotient, or 0 instead of failing when the divisor is
        /// zero. Because callers always pass non-negative counts in the displayed cases, the result
        /// reads as a whole-number average.
        /// </summary>
        private long CatchDivisionbyZero(long LeftNumber, long RightNumber)
        {
            // A zero numerator short-circuits to 0 without dividing. A zero divisor also returns 0
            // here, before the division could throw DivideByZeroException.
            if (LeftNumber == 0 || RightNumber == 0) return 0;
            try
            {
                // Long division truncates toward zero. For example, 7 / 2 gives 3 and 1 / 4 gives
                // 0, so small totals spread over many orchestrations display as 0.
                return LeftNumber / RightNumber;
            }
            catch
            {
                // This is only reached if the division itself throws. With non-zero operands, that
                // can happen for long.MinValue / -1, which overflows.
                return 0;
            }
        }


        /// <summary>
        /// Formats a label as one report line. The second argument is a nesting depth: 0 gives the
        /// bare text, and a positive depth adds a bullet image whose size grows with depth.
        /// </summary>
        public string setDescription(string text, int innestednode)
        {

            string space = "";
            // The bullet size starts at 8 and doubles once per nesting level. Depth 1 gives 16,
            // depth 2 gives 32 and depth 3 gives 64, so deeper levels grow quickly.
            int blankSize = 8;
            for (int i = 0; i < innestednode; i++) blankSize = blankSize + blankSize;
            
            // At depth 0, which is every call in this class, no bullet is added and the prefix
            // stays empty.
            space = innestednode > 0 ? reportHandler.addImagebullet("bullet", blankSize) : space;
            
            // The trailing break means each description ends its own line even when it is nested
            // inside another handler call, such as a bold wrapper or a right-aligned row.
            return space + text+"<br />";
        }




    }
}
