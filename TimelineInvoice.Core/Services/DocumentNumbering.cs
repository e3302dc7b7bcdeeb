namespace TimelineInvoice.Core.Services;

/// <summary>
/// Pure numbering format shared by all document sequences:
/// a prefix (e.g. "INV-" or "QUO-") followed by a zero-padded, six digit
/// sequence — e.g. "INV-000008". Next number = current max + 1.
/// </summary>
public static class DocumentNumbering
{
    /// <summary>Number of digits the sequence portion is padded to.</summary>
    public const int PadWidth = 6;

    /// <summary>e.g. Format("INV-", 8) = "INV-000008".</summary>
    public static string Format(string prefix, int sequence)
    {
        // PadLeft only adds zeros, never truncates, so sequences above 999999 come out wider:
        // Format("INV-", 1234567) = "INV-1234567".
        return prefix + sequence.ToString().PadLeft(PadWidth, '0');
    }

    /// <summary>
    /// The number to assign to a brand new document, given the highest
    /// sequence already used (pass 0 when none exist yet).
    /// </summary>
    public static string Next(string prefix, int currentMaxSequence)
    {
        // Numbers are derived from the current max rather than a count, so deleting a middle
        // document never causes a reused number; two callers reading the same max will both get
        // the same result.
        return Format(prefix, currentMaxSequence + 1);
    }

    /// <summary>
    /// Pulls the numeric sequence back out of a stored number, or 0 if the
    /// number doesn't follow the expected format (e.g. a row whose
    /// prefix doesn't match).
    /// </summary>
    public static int ParseSequence(string prefix, string number)
    {
        // A null or empty number, or one under a different prefix, counts as 0 so it never raises
        // the next sequence.
        if (string.IsNullOrEmpty(number) ||
            !number.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            return 0;
        }

        // Prefix match ignores case, so "inv-000012" under "INV-" parses to 12; a suffix such as
        // "000012A" fails TryParse and yields 0.
        return int.TryParse(number[prefix.Length..], out var seq) ? seq : 0;
    }
}
