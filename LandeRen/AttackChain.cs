/*
 * Identifies a parent and process pair by value: equality compares both strings, and the hash uses
 * their concatenation, so equal chains hash alike.
 */
using System;

namespace CyberLock
{
    class AttackChain : IEquatable<AttackChain>
    {
        internal string Parent; internal string Process;

        internal AttackChain(string Parent, string Process) { this.Parent = Parent; this.Process = Process; }
        public override string ToString() { return Parent + Process; }
        public bool Equals(AttackChain obj) { if (obj == null) { return false; } return Parent == obj.Parent && Process == obj.Process; }
        public override int GetHashCode() { return ToString().GetHashCode(); }
    }
}
