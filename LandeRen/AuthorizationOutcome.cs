namespace CyberLock
{
    // The answer for a new process: provisional while it is being evaluated, final when it goes back to the service.
    internal struct AuthorizationOutcome
    {
        internal AuthorizationState State { get; private set; }

        internal DecisionReason Reason { get; private set; }

        internal string RuleID { get; private set; }

        internal static AuthorizationOutcome Final(bool allow, DecisionReason reason, string ruleId)
        {
            return new AuthorizationOutcome { State = allow ? AuthorizationState.FinalAllow : AuthorizationState.FinalBlock, Reason = reason, RuleID = ruleId };
        }

        internal static AuthorizationOutcome Provisional(bool allow, DecisionReason reason, string ruleId)
        {
            return new AuthorizationOutcome { State = allow ? AuthorizationState.ProvisionalAllow : AuthorizationState.ProvisionalBlock, Reason = reason, RuleID = ruleId };
        }

        internal static AuthorizationOutcome Restriction(string ruleId)
        {
            return new AuthorizationOutcome { State = AuthorizationState.PolicyBlock, Reason = DecisionReason.PolicyRestriction, RuleID = ruleId };
        }

        internal bool TryGetFinal(out bool allow)
        {
            allow = State == AuthorizationState.FinalAllow;
            return State == AuthorizationState.FinalAllow || State == AuthorizationState.FinalBlock;
        }

        internal bool GetFinalAllow()
        {
            return TryGetFinal(out bool allow) && allow;
        }

        internal bool GetProvisionalAllow()
        {
            return State == AuthorizationState.ProvisionalAllow;
        }
    }
}
