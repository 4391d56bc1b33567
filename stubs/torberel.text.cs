// Stand-in for torberel.text, an outside text library that two screens name in a using line and
// take nothing from; the namespace only has to exist.
namespace torberel.text
{
}
