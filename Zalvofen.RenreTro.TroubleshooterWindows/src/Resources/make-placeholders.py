# Writes the blank placeholder images (16x16 PNG, one colour each) that stand in for the icon art.
import struct, zlib
def png(name, rgb):
    raw = b''.join(b'\x00' + bytes(rgb) * 16 for _ in range(16))
    chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d) & 0xffffffff)
    open(name, 'wb').write(b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 16, 16, 8, 2, 0, 0, 0))
                           + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))
for name, rgb in [('BizTalkIcon.png', (70, 110, 170)), ('sql_server.png', (200, 60, 60)), ('warning.png', (240, 180, 0)),
                  ('info.png', (40, 120, 220)), ('good.png', (30, 160, 60)), ('error.png', (210, 30, 30)),
                  ('warn.png', (240, 150, 0)), ('unknown.png', (150, 150, 150))]:
    png(name, rgb)
